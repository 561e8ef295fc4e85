/*
 * Zoomable sun whose size picks a season: 2 is spring, 1 is autumn and 0 is winter. Each change
 * swaps the season objects and the particle systems, moves the ground cube, retextures every
 * terrain renderer and recolours the floor. Spring and winter changes run only when that season is
 * not already active. The autumn branch instead decides what to hide from the zoom direction.
 * Entering winter while treeOperation is at size 2 shows the bird nest and the charge once.
 */
using DG.Tweening;
using UnityEngine;

public class SunOperation : Operation
{
    public GameObject spring;
    public GameObject autumn;
    public GameObject winter;

    public Transform groundCubeTra;
    public Renderer[] terrains;

    public GameObject[] Leafes;
    public Texture2D[] terrainTexture;
    public Renderer floorMesh;

    public GameObject[] particleSystems;

    public Operation treeOperation;
    public GameObject birdNest;
    public GameObject charge;
    public override void OnZoom(ZoomType zoomType)
    {
        Zoom(zoomType);
        // The activeSelf check stops a repeated zoom-in at maximum size from redoing the change.
        if (currentSize == 2 && spring.activeSelf !=true)//当大小为2时物体上升转行为春天、树叶还原并出现第一种地面
        {
            foreach (GameObject item in Leafes)
            {
                // Each Leafes entry needs a first child with a MeshRenderer. Reading material
                // gives that renderer its own material instance, and the colour is reset to white.
                item.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetColor("_Color",new Color(1, 1, 1));
               
            }
            spring.SetActive(true);
            autumn.SetActive(false);
            // Spring and winter put the ground cube at y 0 over two seconds, while autumn lowers
            // it to -1.7.
            groundCubeTra.DOMoveY(0, 2);

            foreach (Renderer item in terrains)
            {
                // terrainTexture and particleSystems are indexed 0 for spring, 1 for autumn and 2
                // for winter, so each needs three entries.
                item.material.mainTexture = terrainTexture[0];
            }

            // Spring floor colour is RGB 101, 101, 79 out of 255.
            floorMesh.material.SetColor("_Color", new Color(101 / 255f, 101 / 255f, 79 / 255f));
            particleSystems[0].SetActive(true);
            particleSystems[1].SetActive(false);

        }
        else if (currentSize == 1)//中为秋天
        {
            groundCubeTra.DOMoveY(-1.7f, 2);
            autumn.SetActive(true);
            particleSystems[1].SetActive(true);

            //默认是冬天，放大时无树叶切换春天缩小变秋天
            if (zoomType == ZoomType.In)
            {
                // Coming up from winter hides the winter objects and winter particles.
                winter.SetActive(false);
                particleSystems[2].SetActive(false);
            }
            else if (zoomType == ZoomType.Out)
            {
                // Coming down from spring hides the spring objects and spring particles.
                spring.SetActive(false);
                particleSystems[0].SetActive(false);
            }

            foreach (GameObject item in Leafes)
            {
                //第一次春天是啥 看不见 放大可以看见 正常还原 或急转 需要有树叶下落的过程
                if (zoomType == ZoomType.In)
                {
                    // Leaves hidden in winter come back when zooming up into autumn.
                    item.SetActive(true);
                }
                else if (zoomType == ZoomType.Out)
                {
                    // Zooming down from spring turns the leaves orange, RGB 255, 106, 0 out of
                    // 255.
                    item.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetColor("_Color", new Color(255/255f, 106 / 255f, 0));
                }
            }

       

            foreach (Renderer item in terrains)
            {
                item.material.mainTexture = terrainTexture[1];
            }

            // Autumn floor colour is RGB 114, 87, 57 out of 255.
            floorMesh.material.SetColor("_Color", new Color(114 / 255f, 87 / 255f, 57 / 255f));

        }
        else if (currentSize == 0)
        {
            // Guard so zooming out again at size 0 does not repeat the change.
            if(winter.activeSelf != true)
            {
                foreach (GameObject item in Leafes)
                {
                    item.SetActive(false);
                    
                }
            
                winter.SetActive(true);
                autumn.SetActive(false);
                groundCubeTra.DOMoveY(0, 2);

                foreach (Renderer item in terrains)
                {
                    item.material.mainTexture = terrainTexture[2];
                }

                // Winter floor is grey, 145 out of 255 on each channel.
                floorMesh.material.SetColor("_Color", new Color(145 / 255f, 145 / 255f, 145 / 255f));

                particleSystems[2].SetActive(true);
                particleSystems[1].SetActive(false);
                // The tree's size is read only here, at the moment winter starts.
                if (treeOperation.currentSize == 2)
                {
                    if (!birdNest.activeSelf)
                    {
                        birdNest.SetActive(true);
                        charge.SetActive(true);
                    }

                }
            }

        }
    }
}
