/*
 * Zoomable moon that, after the shared zoom, rescales the sea and ship to the array entries at the
 * new size index. Zooming in to size 2 shows the charge object while the ship is active and the
 * charge is still hidden.
 */
using UnityEngine;
using DG.Tweening;
public class MoonOperation : Operation
{

    public Transform seaTra;
    public Transform shipTra;
    public GameObject chargeObj;

    public Vector3[] seaScaleVec3;
    public Vector3[] shipScaleVec3;

    public override void OnZoom(ZoomType zoomType)
    {
        Zoom(zoomType);
        // seaScaleVec3 and shipScaleVec3 are indexed by size 0 to 2, so each needs at least three
        // entries.
        seaTra.DOScale(seaScaleVec3[currentSize], 0.1f);
        shipTra.DOScale(shipScaleVec3[currentSize], 0.1f);

        if (zoomType == ZoomType.In && currentSize == 2 && shipTra.gameObject.activeSelf && !chargeObj.activeSelf)
        {
            chargeObj.SetActive(true);
        }

    }
}
