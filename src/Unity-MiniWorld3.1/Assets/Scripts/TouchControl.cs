/*
 * Routes touch input each frame either to the selected Operation or to the camera. A one-finger
 * tap whose ray hits an Operation selects it, shows the target circle and starts a drag. Later
 * one-finger moves drag the object, or rotate the rotateY pivot when nothing is selected.
 * Two-finger moves zoom the selected object in 1.5-ratio steps, or else nudge the orthographic
 * camera size. A later tap that hits a collider and ends where it began drops and deselects the
 * object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchControl : MonoBehaviour
{

    /// <summary>
    /// The selected object; null while nothing is selected.
    /// </summary>
    Operation operation;


    int singleTouchIndex;//记录单指触摸id
    int doubleTouchIndex; //记录双指Id
    /// <summary>
    /// Set only when a tap begins on a collider while an object is selected, and compared on Ended
    /// to detect a still tap.
    /// </summary>
    private Vector2 lastPos = Vector3.zero;

    /// <summary>
    /// Reference distance between the first two touches for both object and camera zoom.
    /// </summary>
    float zoomDistance;                    //两个触点间的距离

    public Transform rotateY;
    //左右旋转速度偏移
    [Range(0, 5)]
    public float dragXSpeed;
    /// <summary>
    /// Screen x where the last rotation step was applied.
    /// </summary>
    float lastPosX;

    private GameObject targetCirkle;
    Camera cam;

    // Use this for initialization
    void Start()
    {
        // Requires a prefab at Resources/Prefab/TargetCirkle; the circle marks the drag point.
        targetCirkle = Instantiate(Resources.Load("Prefab/TargetCirkle") as GameObject);
        cam = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                TouchDispose(Input.GetTouch(i));
            }
        }
    }

    void TouchDispose(Touch touch)
    {

        if (touch.phase == TouchPhase.Began)
        {
            // Touches that begin over UI are ignored, so pressing buttons does not select objects.
            if (!EventSystem.current.IsPointerOverGameObject(touch.fingerId))
            {
                //标记选取的模型对象
                if (Input.touchCount == 1)
                {
                    lastPosX = touch.position.x;
                    RaycastHit hit;
                    if (Physics.Raycast(cam.ScreenPointToRay(touch.position), out hit))
                    {
                        // While an object is selected, a new one cannot be picked; a tap only
                        // records its position for the release test.
                        if (operation == null)
                        {
                            if (hit.transform.GetComponent<Operation>() != null)
                            {
                                Debug.Log("标记操作物体");
                                operation = hit.transform.GetComponent<Operation>();
                                operation.OnSelected();
                                operation.OnBeganDrag();
                                if (operation.isDarg)
                                {
                                    targetCirkle.SetActive(true);
                                    // Offset 0 places the circle at the touch itself; later moves
                                    // use 100.
                                    SetTargetPoint(touch.position, 0);
                                }
                            }

                        }
                        else
                        {
                            lastPos = touch.position;
                        }

                    }

                    singleTouchIndex = touch.fingerId;
                }
                else if (Input.touchCount == 2)
                {
                    doubleTouchIndex = touch.fingerId;
                    zoomDistance = GetDoubleTouchDistance();
                    Debug.Log("双指记录开始距离：" + zoomDistance);
                }
            }
        }
        else if (touch.phase == TouchPhase.Moved)
        {
            if (Input.touchCount == 1)
            {
                if (operation != null)
                {
                    if (operation.isDarg)
                    {
                        //Y轴偏移
                        SetTargetPoint(touch.position, 100);
                    }
                }
                else
                {
                    RotateCamera(touch);
                }
            }
            else if (Input.touchCount == 2)
            {
                if (operation != null)
                {
                    //放大的缩小的阈值为1.5f;
                    if ((zoomDistance * 1.5f) < GetDoubleTouchDistance())
                    {
                        Debug.Log("放大");
                        operation.OnZoom(ZoomType.In);
                        // Resetting the reference makes the other finger's call in the same frame
                        // compare against the new distance, so one spread gives one step.
                        zoomDistance = GetDoubleTouchDistance();
                    }
                    else if (GetDoubleTouchDistance() < zoomDistance/1.5f)
                    {
                        Debug.Log("缩小");
                        operation.OnZoom(ZoomType.Out);
                        zoomDistance = GetDoubleTouchDistance();
                    }
                }
                else
                {
                    ZoomCamera();
                }
            }
        }
        else if (touch.phase == TouchPhase.Ended)
        {
            // The finger must end exactly where the recorded tap began, so the selecting touch
            // itself does not deselect while lastPos is zero.
            if (Input.touchCount == 1 && operation != null && lastPos == touch.position)
            {
                operation.OnEndedDrag();
                operation.OnUncheck();
                if (operation.isDarg)
                {
                    targetCirkle.SetActive(false);
                }
                operation = null;
                // Cleared so a stale position cannot match the next release.
                lastPos = Vector3.zero;
                Debug.Log("取消标记");
            }
        }

    }

    private void SetTargetPoint(Vector2 touchPos,float offset)
    {
        // The offset shifts the screen point upward before the ray is cast.
        Vector2 point = new Vector2(touchPos.x, touchPos.y + offset);
        RaycastHit hit;
        if (Physics.Raycast(cam.ScreenPointToRay(point), out hit))
        {
            Vector3 offsetPos = hit.point;
            // Operation lifts the object 2 units above this point, while the circle is placed 0.1
            // above the surface.
            operation.OnTouchDrag(hit.point);
            offsetPos.Set(offsetPos.x, offsetPos.y + 0.1f, offsetPos.z);
            targetCirkle.transform.position = offsetPos;
        }
    }

    float GetDoubleTouchDistance()
    {
        return Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
    }


    void ZoomCamera()
    {
        //判断该帧距离是否大于两指上一帧距离，若小于则为放大缩小反之则为缩小
        if (zoomDistance < GetDoubleTouchDistance())
        {
            Debug.Log("小");

            if (cam.orthographicSize > 6)
            {
                cam.orthographicSize -= 0.1f;
            }
        }
        else if (GetDoubleTouchDistance() < zoomDistance)
        {
            Debug.Log("大");

            if (cam.orthographicSize < 7)
            {
                cam.orthographicSize += 0.1f;
            }
        }
        // Updated each frame, so the comparison is against the previous frame's distance.
        zoomDistance = GetDoubleTouchDistance();

    }

    void RotateCamera(Touch touch)
    {
        Vector2 pos = touch.position;
        // Example: with lastPosX at 100, a finger at 125 passes the 20-pixel threshold, adds
        // dragXSpeed degrees and makes 125 the new reference. Each step turns by a fixed amount,
        // not in proportion to the finger's travel.
        if ((lastPosX != pos.x && Mathf.Abs(lastPosX - pos.x) > 20))
        {
            float y = rotateY.localRotation.eulerAngles.y;
            if (lastPosX > pos.x)
            {
                y -= dragXSpeed;
            }
            else
            {
                y += dragXSpeed;
            }
            lastPosX = pos.x;
            // Rebuilding from the y angle alone sets the pivot's local x and z rotation to zero.
            rotateY.localRotation = Quaternion.Euler(new Vector3(0, y, 0)) ;
        }
    }

}
