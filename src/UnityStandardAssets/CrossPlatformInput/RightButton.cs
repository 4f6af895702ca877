/*
 * Turns touches on this UI rectangle into the "Mouse X" axis of CrossPlatformInputManager. A touch
 * beginning inside the rect sets the axis to 1, and its end sets it back to 0. The axis also goes
 * to 0 when no touches remain.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    [RequireComponent(typeof (RectTransform))]
    public class RightButton : MonoBehaviour
    {
        private RectTransform rect;
        /// <summary>
        /// -1 means no finger is being tracked.
        /// </summary>
        private int fingerId = -1;
        private void Awake()
        {
            rect = GetComponent<RectTransform>();
            // Starts the axis at 0 before any touch is seen.
            CrossPlatformInputManager.SetAxis("Mouse X", 0f);
        }

        private void Start()
        {
        }

        private void Update()
        {
            int touchCount = Input.touchCount;
            if (touchCount >= 1)
            {
                for (int i = 0; i < touchCount; i++)
                {
                    // Touches inside this rect change the axis, and so does the end of the touch
                    // that began here, wherever it lifts.
                    if(RectTransformUtility.RectangleContainsScreenPoint(rect,Input.touches[i].position) || Input.touches[i].fingerId == fingerId)
                    {
                        // Moved and Stationary phases leave the axis unchanged, so it stays at 1
                        // until the finger lifts.
                        if (Input.touches[i].phase == TouchPhase.Began)
                        {
                            CrossPlatformInputManager.SetAxis("Mouse X", 1f);
                            fingerId = Input.touches[i].fingerId;
                        }
                        else if (Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled)
                        {
                            CrossPlatformInputManager.SetAxis("Mouse X", 0f);
                            fingerId = -1;
                        }
                    }
                }
            }
            else
            {
                // With no touches at all, the axis is forced back to 0.
                CrossPlatformInputManager.SetAxis("Mouse X", 0f);
            }
            
        }
    }
}
