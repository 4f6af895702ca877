/*
 * Turns touches on this element's rectangle into a backward "Vertical" cross-platform axis value.
 * Each frame every active touch is checked. A touch beginning inside sets the axis to -1 and
 * records its finger. When that finger, or any touch inside the rectangle, ends or is cancelled,
 * the axis returns to 0, as it also does whenever the screen has no touches. The forward button
 * writes the same axis name with +1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class MoveBackButton : MonoBehaviour
    {
        private RectTransform rect;
        private int kostil;
        /// <summary>
        /// Finger that pressed this button, or -1 when none is held.
        /// </summary>
        private int fingerId = -1;

        private void Awake()
        {
            rect = GetComponent<RectTransform>();
            CrossPlatformInputManager.SetAxis("Vertical", 0);

        }
        private void Start()
        {

        }


        private void Update()
        {
            int t = Input.touchCount;


            if (t >= 1)
            {

                for (int i = 0; i < t; i++)
                {

                    // The id match keeps a press alive after its finger slides outside the
                    // rectangle.
                    if (RectTransformUtility.RectangleContainsScreenPoint(rect, Input.touches[i].position) || Input.touches[i].fingerId == fingerId)

                    {
                        
                      
                            if (Input.touches[i].phase == TouchPhase.Began   )
                        {

                            CrossPlatformInputManager.SetAxis("Vertical", -1 );
                            fingerId = Input.touches[i].fingerId;

                        }
                        // Cancelled and ended touches get the same reset, written as two separate
                        // checks.
                        if (Input.touches[i].phase == TouchPhase.Canceled)
                        {
                            
                          
                            CrossPlatformInputManager.SetAxis("Vertical", 0);
                            fingerId = -1;
                        }
                        if (Input.touches[i].phase == TouchPhase.Ended )
                        {
                            CrossPlatformInputManager.SetAxis("Vertical", 0);
                            fingerId = -1;
                        }
                        
                         

                    }

                }
            }
            else
            {
                // With no touches the axis rests at 0, but fingerId keeps its last value.
                CrossPlatformInputManager.SetAxis("Vertical", 0);

            }


        }

    }
}
