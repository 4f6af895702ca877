using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// Forward counterpart of MoveBackButton: a touch beginning inside this rect sets "Vertical" to
    /// 1 until it ends, is canceled or every finger is lifted.
    /// </summary>
    public class MoveButton : MonoBehaviour
    {
        private RectTransform rect;
        private int kostil;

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

                    if (RectTransformUtility.RectangleContainsScreenPoint(rect, Input.touches[i].position))
                    {
                       
                        if(Input.touches[i].phase == TouchPhase.Began)
                        {
                            
                            CrossPlatformInputManager.SetAxis("Vertical", 1);
                            
                        }
                       // A canceled touch never reaches Ended, so it must clear the axis here too.
                       if (Input.touches[i].phase == TouchPhase.Canceled)
                          {
                             
                                CrossPlatformInputManager.SetAxis("Vertical", 0);
                            
                          }
                        if (Input.touches[i].phase == TouchPhase.Ended)
                        {
                            CrossPlatformInputManager.SetAxis("Vertical", 0);
                        }

                    }
                  
                }
            }
            else
            {
                
                // With no finger down, "Vertical" is zeroed every frame, whichever script last set
                // it.
                CrossPlatformInputManager.SetAxis("Vertical", 0);
                
            }
            

        }
        
    }
}
