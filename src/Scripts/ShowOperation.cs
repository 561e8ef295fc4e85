/*
 * Zoomable box that, when zoomed in from size 1, opens its lid and shows showObj one unit above
 * itself. When zoomed out from size 2, it closes the lid and drops its showObj reference. After
 * that drop, later zooms only scale the box and the shown object is left where it is.
 */
using DG.Tweening;
using UnityEngine;

public class ShowOperation :Operation
{
    public GameObject openLid;
    public GameObject closeLid;
    public GameObject showObj;
    public override void OnZoom(ZoomType zoomType)
    {
        if (showObj != null)
        {
            if (zoomType == ZoomType.In)
            {
                // Checked before Zoom, so this is the step from 1 to 2.
                if (currentSize == 1)
                {
                    openLid.SetActive(true);
                    closeLid.SetActive(false);
                    showObj.SetActive(true);
                    showObj.transform.position = transform.position + Vector3.up;
                }
            }
            else if (zoomType == ZoomType.Out)
            {
                if (currentSize == 2)
                {
                    openLid.SetActive(false);
                    closeLid.SetActive(true);
                    // Clearing the reference makes the reveal happen once; the object itself stays
                    // active.
                    showObj = null;
                }
            }
        }
        Zoom(zoomType);
    }
}
