/*
 * Zoomable generator whose lid opens with a sound when zoomed in from size 1 and closes when
 * zoomed out from size 2. OnStartGeenerator, called by GeneratorTrigger as each battery is placed,
 * counts batteries. The call that makes the count exactly 3 shakes the battery holder, lowers the
 * stone cube and plays this object's AudioSource. While the count is 3, OnZoom does nothing at
 * all.
 */
using DG.Tweening;
using UnityEngine;

public class GeneratorOperation : Operation
{

    public GameObject OpenLid;
    public GameObject CloseLid;
    public Transform generatorBatteryTra;
    public Transform stoneCubeTra;
    /// <summary>
    /// Number of batteries placed so far, raised only by OnStartGeenerator.
    /// </summary>
    int battery = 0;

    public override void OnZoom(ZoomType zoomType)
    {
        if(battery != 3)
        {
            if (zoomType == ZoomType.In)
            {
                // Size is checked before Zoom runs, so 1 here means the generator is about to grow
                // to 2.
                if(currentSize == 1)
                {
                    OpenLid.SetActive(true);
                    CloseLid.SetActive(false);
                    MonoSingleton<AudioController>.Instance.AudioPlay("ChestOpen", "ChestOpen");
                }
            }
            else if (zoomType == ZoomType.Out)
            {
                // Likewise, 2 here means it is about to shrink to 1.
                if (currentSize == 2)
                {
                    CloseLid.SetActive(true);
                    OpenLid.SetActive(false);
                    MonoSingleton<AudioController>.Instance.AudioPlay("ChestClose", "ChestClose");
                }

            }

            Zoom(zoomType);
        }
    }

    public void OnStartGeenerator()
    {
        battery++;
        if(battery == 3)
        {
            //启动旋转的转盘
            generatorBatteryTra.DOShakeScale(27, 0.1f, 10, 0, false);
            stoneCubeTra.DOMoveY(-2, 2);
            // Needs an AudioSource on the same GameObject.
            GetComponent<AudioSource>().Play();

            
        }
    }
}
