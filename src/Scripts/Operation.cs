/*
 * Base for objects the player can select, drag and pinch-zoom. TouchControl calls OnSelected and
 * OnBeganDrag on pick-up, OnTouchDrag while the finger moves, OnZoom on a pinch, and OnEndedDrag
 * and OnUncheck on release. Subclasses implement OnZoom, usually through the protected Zoom. Zoom
 * steps currentSize between 0 and maxSize and tweens the scale to the matching scaleVec3 entry.
 * Triggers compare currentSize with their TakeSize to decide whether an object fits.
 */
using DG.Tweening;
using UnityEngine;

public abstract class Operation : MonoBehaviour
{
    /// <summary>
    /// 记录当前大小 0 为 最小  1 为正中间  2 为最大
    /// </summary>
    public int currentSize;

    /// <summary>
    /// scaleVec3是三组，0是最小  1正常 2 最大  
    /// </summary>
    public Vector3[] scaleVec3;

    /// <summary>
    /// 主要放大与缩小方法
    /// </summary>
    public abstract void OnZoom(ZoomType zoomType);

    /// <summary>
    /// 被选中的抖动
    /// </summary>
    public virtual void OnSelected()
    {
        // Shakes for 0.5 seconds with strength 5 and vibrato 10, with no randomness and no
        // snapping.
        transform.DOShakeRotation(0.5f, 5, 10, 0, false);
    }

    /// <summary>
    /// 取消选取
    /// </summary>
    public virtual void OnUncheck() {}

    /// <summary>
    /// 开始拖动
    /// </summary>
    public virtual void OnBeganDrag() 
    {
        //关闭碰撞
        if (isDarg)
        {
            // With isDarg set, a Rigidbody and Collider are required. Freezing stops physics
            // fighting the direct position writes. Disabling the collider keeps drag raycasts from
            // hitting the object itself and stops triggers firing mid-drag.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

            GetComponent<Collider>().enabled = false;
        }
        MonoSingleton<AudioController>.Instance.AudioPlay("Pickup", "Pickup");
    }

    /// <summary>
    /// 拖动状态
    /// </summary>
    /// <param name="point"></param>
    public virtual void OnTouchDrag(Vector3 point) 
    {
        //直接赋值导致动作不平滑
        if (isDarg)
        {
            // Holds the object 2 units above the surface point, so a hit at (1, 0, 3) puts it at
            // (1, 2, 3).
            Vector3 pos = new Vector3(point.x, point.y+2, point.z);
            transform.position = pos;
        }
    }

    /// <summary>
    /// 结束拖动
    /// </summary>
    public virtual void OnEndedDrag() 
    {
        if (isDarg)
        {
            // Re-enabling the collider lets trigger zones detect the drop. FreezeRotation frees
            // position again, so the object falls from its lifted height without tipping.
            GetComponent<Collider>().enabled = true;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        }
        MonoSingleton<AudioController>.Instance.AudioPlay("Drop", "Drop");
    }

    /// <summary>
    /// 放大缩小功能代码
    /// </summary>
    /// <param name="zoomType">放大或者缩小类型</param>
    protected void Zoom(ZoomType zoomType)
    {
        if (zoomType == ZoomType.In)
        {
            // With maxSize 2, zooming in at size 2 only plays the error sound and leaves the size
            // unchanged; zooming out at 0 behaves the same way.
            if (currentSize != maxSize)
            {
                currentSize++;
                MonoSingleton<AudioController>.Instance.AudioPlay("ZoomIn", "ZoomIn");
            }
            else
            {
                MonoSingleton<AudioController>.Instance.AudioPlay("Error", "Error2");
            }

        }
        else if (zoomType == ZoomType.Out)
        {
            if (currentSize != 0)
            {
                currentSize--;
                MonoSingleton<AudioController>.Instance.AudioPlay("ZoomOut", "Shrink");
            }
            else
            {
                MonoSingleton<AudioController>.Instance.AudioPlay("Error", "Error2");
            }
        }

        // The tween runs even when the size did not change. scaleVec3 needs at least maxSize + 1
        // entries. Example: at size 1, a zoom In gives size 2 and a 0.1-second tween to
        // scaleVec3[2].
        transform.DOScale(scaleVec3[currentSize], 0.1f);
    }

    /// <summary>
    /// When false, the drag methods only play sounds and the object stays where it is.
    /// </summary>
    public bool isDarg = true;//是否让点击后的目标物体运动i

    /// <summary>
    /// Private and fixed at 2, so every subclass shares the 0 to 2 range.
    /// </summary>
    int maxSize = 2;//用于限定如果物体可放大限制size
}
