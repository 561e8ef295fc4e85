using UnityEngine;
using DG.Tweening;

/// <summary>
/// Zoomable object with no behaviour beyond the base size step.
/// </summary>
public class CommonOperation : Operation
{

    public override void OnZoom(ZoomType zoomType)
    {
        Zoom(zoomType);
    }
}
