/*
 * Drop zone that, once a fitting object is placed, adds one battery to the linked generator and
 * plays the correct sound.
 */
using UnityEngine;

public class GeneratorTrigger :Trigger
{

    public GeneratorOperation generatorOperation;

    public override void OnDispose()
    {
        generatorOperation.OnStartGeenerator();
        MonoSingleton<AudioController>.Instance.AudioPlay("Correct", "CorrectSound");
        Debug.Log("放置电池");
    }
}
