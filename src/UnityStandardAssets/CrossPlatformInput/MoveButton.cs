/*
 * Turns touches on this element's rectangle into a forward "Vertical" cross-platform axis value.
 * Every touch is examined each frame. One that begins inside sets the axis to +1 and becomes the
 * remembered finger. That finger keeps matching after leaving the rectangle until it ends or is
 * cancelled, which restores 0. A touch that began elsewhere but ends inside the rectangle also
 * restores 0. No touches at all likewise sets 0. The backward button writes -1 to the same axis
 * name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class MoveButton : MonoBehaviour
    {
        private RectTransform rect;
        private int kostil;
        /// <summary>
        /// Id of the pressing finger; -1 means no finger is tracked.
        /// </summary>
        private int fingerId = -1;

        private void Awake()
        {
            rect = GetComponent<RectTransform>();
            // Clears the shared axis at startup so movement starts at rest.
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

                    if (RectTransformUtility.RectangleContainsScreenPoint(rect, Input.touches[i].position) || Input.touches[i].fingerId == fingerId)
                    {
                       
                        if(Input.touches[i].phase == TouchPhase.Began)
                        {
                            
                            CrossPlatformInputManager.SetAxis("Vertical", 1);
                            // Remembering the id lets the loop keep matching this finger outside
                            // the rect.
                            fingerId = Input.touches[i].fingerId;
                            
                        }
                       if (Input.touches[i].phase == TouchPhase.Canceled)
                          {
                             
                                CrossPlatformInputManager.SetAxis("Vertical", 0);
                                fingerId = -1;
                            
                          }
                        // Both release phases clear the tracked finger so an unrelated later touch
                        // is not taken for it.
                        if (Input.touches[i].phase == TouchPhase.Ended)
                        {
                            CrossPlatformInputManager.SetAxis("Vertical", 0);
                            fingerId = -1;
                        }

                    }
                  
                }
            }
            else
            {
                
                // fingerId is left unchanged on this path.
                CrossPlatformInputManager.SetAxis("Vertical", 0);
                
            }
            

        }
        
    }
}
