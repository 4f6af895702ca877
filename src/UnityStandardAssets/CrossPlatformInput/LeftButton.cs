/*
 * Drives the "Mouse X" cross-platform axis from touches on this element's rectangle. A touch
 * beginning inside sets it to -1. Ending or cancelling that touch, or having no touches at all,
 * sets it back to 0. The pressing finger is remembered, so it still counts after sliding off the
 * rectangle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class LeftButton : MonoBehaviour
    {
        private RectTransform rect;
        /// <summary>
        /// Id of the finger that pressed; -1 means none, since Unity finger ids are never negative.
        /// </summary>
        private int fingerId = -1;

        private void Awake()
        {
            rect = GetComponent<RectTransform>();
            // Starts the axis at rest so nothing is read before the first touch.
            CrossPlatformInputManager.SetAxis("Mouse X", 0) ;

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

                    if (RectTransformUtility.RectangleContainsScreenPoint(rect, Input.touches[i].position) || Input.touches[i].fingerId == fingerId)
                    {
                        if(Input.touches[i].phase == TouchPhase.Began)
                        {
                            
                            CrossPlatformInputManager.SetAxis("Mouse X", -1);
                            // A newer touch beginning inside overwrites this, so only the latest
                            // pressing finger is followed.
                            fingerId = Input.touches[i].fingerId;
                        }
                       // A release or cancel clears the axis inside the rect, or wherever the touch
                       // that began here ends.
                       if (Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled)
                          {
                              
                                CrossPlatformInputManager.SetAxis("Mouse X", 0);
                                fingerId = -1;
                          }
                      
                    }
                  
                }
            }
            else 
            {
                   // fingerId is not cleared here, so a later touch that reuses the same id still
                   // matches.
                   CrossPlatformInputManager.SetAxis("Mouse X", 0);
                
            }
            

        }
        
    }
}
