/*
 * Lobby menu that treats its direct children as pages and steps through them with a two-finger
 * pinch. Spreading the fingers past 1.5 times the reference distance shows the next page, and
 * closing them below two thirds of it shows the previous one. Each step plays a sound, and an
 * error sound plays at either end. The page list is filled in Start only when the running app's
 * identifier equals the identifier field. The buttons either start the scene transition through
 * GameManager or quit.
 */
using System.Collections.Generic;
using UnityEngine;

public class LabbyUIManager :MonoBehaviour {

    /// <summary>
    /// Pages in child order; only the entry at currentIndex is switched on by a step.
    /// </summary>
    List<GameObject> UIList = new List<GameObject>();

    public string identifier;
    private int currentIndex = 0;

    private int singleTouchIndex;//记录单指触摸id
    private int doubleTouchIndex; //记录双指Id

    private float zoomDistance;

    // Use this for initialization
     void Start () {
        if (Application.identifier.Equals(identifier))
        {
            // Page order follows the children's order in the hierarchy, so page 0 is the first
            // child.
            foreach (Transform child in transform)
            {
                UIList.Add(child.gameObject);
            }
        }
     }
 	
 	// Update is called once per frame
 	void Update () {
         if(Input.touchCount > 0)
        {
            // Every active touch is handled each frame, so with two moving fingers TouchDispose
            // runs twice.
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
            // Input.touchCount is read when this touch begins, so the starting distance is
            // recorded as the second finger goes down.
            if (Input.touchCount == 2)
            {
                doubleTouchIndex = touch.fingerId;
                zoomDistance = GetDoubleTouchDistance();
            }
            else if (Input.touchCount == 1)
            {
                singleTouchIndex = touch.fingerId;
            }

        }
        else if (touch.phase == TouchPhase.Moved && Input.touchCount == 2)
        {
            // Example: a start distance of 200 px moves forward once the fingers exceed 300 px,
            // and back once they drop below about 133 px.
            if (zoomDistance*1.5f < GetDoubleTouchDistance())
            {
                if (currentIndex != UIList.Count-1)
                {
                    UIList[currentIndex].SetActive(false);
                    currentIndex++;
                    UIList[currentIndex].SetActive(true);
                    MonoSingleton<AudioController>.Instance.AudioPlay("ZoomIn", "ZoomIn");
                }
                else
                {
                    MonoSingleton<AudioController>.Instance.AudioPlay("Error", "Error2");
                }
                // Resetting the reference makes each further step need a new 1.5-fold change. It
                // also stops the second touch's call in the same frame from stepping again.
                zoomDistance = GetDoubleTouchDistance();
            }
            else if (GetDoubleTouchDistance() < zoomDistance/1.5f)
            {
                if (currentIndex != 0)
                {
                    UIList[currentIndex].SetActive(false);
                    currentIndex--;
                    UIList[currentIndex].SetActive(true);
                    MonoSingleton<AudioController>.Instance.AudioPlay("ZoomOut", "Shrink");
                }
                else
                {
                    MonoSingleton<AudioController>.Instance.AudioPlay("Error", "Error2");
                }
                zoomDistance = GetDoubleTouchDistance();
            }
        }

    }

    float GetDoubleTouchDistance()
    {
        // Uses touches 0 and 1 regardless of finger id, so it is valid only while two or more
        // touches exist.
        return Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
    }

    public void OnQuitGame()
    {
        MonoSingleton<AudioController>.Instance.AudioPlay("ButtonClick", "ButtonClick");
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    public void OnStartGame()
    {
        MonoSingleton<AudioController>.Instance.AudioPlay("ButtonClick", "ButtonClick");
        MonoSingleton<GameManager>.Instance.LoadSceneMask();
    }
}
