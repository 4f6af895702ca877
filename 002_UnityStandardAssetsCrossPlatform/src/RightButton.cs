using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    [RequireComponent(typeof (RectTransform))]
    public class RightButton : MonoBehaviour
    {
        private RectTransform rect;
        private void Awake()
        {
            rect = GetComponent<RectTransform>();
            // Start the look axis at zero so the view does not turn before any touch.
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
                    // Only touches inside this rect change the axis; one that ends outside leaves
                    // it at 1 until every finger lifts.
                    if(RectTransformUtility.RectangleContainsScreenPoint(rect,Input.touches[i].position))
                    {
                        if (Input.touches[i].phase == TouchPhase.Began)
                        {
                            CrossPlatformInputManager.SetAxis("Mouse X", 1f);
                        }
                        else if (Input.touches[i].phase == TouchPhase.Ended)
                        {
                            CrossPlatformInputManager.SetAxis("Mouse X", 0f);
                        }
                    }
                }
            }
            else
            {
                // With no finger down, force the axis back to zero.
                CrossPlatformInputManager.SetAxis("Mouse X", 0f);
            }
            
        }
    }
}
