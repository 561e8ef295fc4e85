/*
 * Zoomable object that also ties a wind particle system to its current size and, the first time it
 * is zoomed in to size 2, flattens every sand heap over eight seconds.
 */
using UnityEngine;
using DG.Tweening;

public class CloudOperation : Operation
{
    public ParticleSystem wind;
    public Transform[] sandHeaps;


    bool isPlay;

    ParticleSystem.MainModule main;
    ParticleSystem.EmissionModule emission;

    private void Start()
    {
        //缩放函数调用前实例化粒子系统组件 在函数中直接调用引用就报异常
        emission = wind.emission;
        main = wind.main;
    }

    public override void OnZoom(ZoomType zoomType)
    {
        Zoom(zoomType);
        // Runs after Zoom, so the wind uses the size just reached.
        SetWind(currentSize);

        // isPlay is never cleared, so the sand heaps collapse at most once.
        if (!isPlay && zoomType == ZoomType.In && currentSize == 2)
        {
            foreach (Transform item in sandHeaps)
            {
                item.DOScaleY(0, 8);
            }
            isPlay = true;
        }
    }

    /// <summary>
    /// 根据相机缩放修改风向的大小 方向
    /// </summary>
    private void SetWind( int force)
    {
        // The speed and rate grow linearly with size. Size 0 gives speed 3 and rate 1, size 1
        // gives 5 and 4, and size 2 gives 7 and 7.
        main.startSpeed = (3 + force*2);
        emission.rateOverTime = (1 + force*3);
    }
}
