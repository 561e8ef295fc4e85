/*
 * Zoomable palm tree that, the first time it is zoomed out to size 0, shrinks its leaves, raises
 * the water to y 1.7 over 3.6 seconds, starts the vapour particles and plays a sizzling sound. The
 * isPlayer flag stops this from repeating.
 */
using DG.Tweening;
using UnityEngine;

public class PalmtreeOperation : Operation
{
    public Transform water;
    public Transform leafes;
    public ParticleSystem vapour;
    bool isPlayer;
    public override void OnZoom(ZoomType zoomType)
    {
        Zoom(zoomType);
       if(!isPlayer && zoomType == ZoomType.Out && currentSize == 0)
        {
            leafes.DOScale(new Vector3(0.6f, 0.6f, 0.6f), 3.6f);
            water.DOMoveY(1.7f, 3.6f);
            vapour.Play();

            MonoSingleton<AudioController>.Instance.AudioPlay("SizzlingWater", "SizzlingWater");
            isPlayer = true;
        }
    }
}
