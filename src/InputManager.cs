/*
 * Turns a left click or tap into a direction event: -1 for the left half of the screen and +1 for
 * the right half. Presses over UI are ignored, and so is every press while a GameManager exists
 * but its game has not started.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class InputManager : MonoBehaviour
{
    public static event Action<int> OnTapClicked = delegate { };

    void Update()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (EventSystem.current.IsPointerOverGameObject(
                        Input.GetTouch(0).fingerId))
                {
                    Debug.Log("Touched the UI");
                    return;
                }
            }
        }


        if(EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }

        if (GameManager.Instance != null)
        {
            if (!GameManager.Instance.IsGameStarted)
            {
                return;
            }
        }

        if (Input.GetMouseButtonDown(0))
        {

            // Screen.width / 2 is integer division, so with a width of 1081 the split is at x 540,
            // and a press at exactly 540 counts as right.
            if (Input.mousePosition.x < Screen.width / 2)
            {
                // move left
                OnTapClicked(-1);
            }
            else
            {
                //move right
                OnTapClicked(1);
            }
        }
    }
}
