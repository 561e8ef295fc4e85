/*
 * Drop zone that raises the pyramid to y 2.3 over one second and plays the correct sound once a
 * fitting object is placed.
 */
using DG.Tweening;
using UnityEngine;

public class PiramideTrigger : Trigger
{
    public Transform piramideTra;
    public override void OnDispose()
    {
        piramideTra.DOMoveY(2.3f, 1);
        MonoSingleton<AudioController>.Instance.AudioPlay("Correct", "CorrectSound");
    }
}
