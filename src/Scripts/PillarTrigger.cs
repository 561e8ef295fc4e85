/*
 * Drop zone that plays the pillar sound and reports one lit pillar to GameManager, which changes
 * scene on the third.
 */
using DG.Tweening;
using UnityEngine;

public class PillarTrigger : Trigger
{
    public override void OnDispose()
    {
        MonoSingleton<AudioController>.Instance.AudioPlay("PillarCorrect", "PillarCorrect");

        MonoSingleton<GameManager>.Instance.CheckPillar();
    }
}
