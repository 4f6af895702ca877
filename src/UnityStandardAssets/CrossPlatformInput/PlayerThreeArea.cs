/*
 * A RectTransform-bound component holding three public boolean flags for other components to set
 * or read; it caches its RectTransform at Start and does nothing each frame.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;


namespace UnityStandardAssets.CrossPlatformInput
{
    [RequireComponent(typeof (RectTransform))]
    public class PlayerThreeArea : MonoBehaviour
    {
        public bool isMove = false;
        public bool isLeftLook = false;
        public bool isRightLook = false;
        private RectTransform rect;
        private void Start()
        {
            rect = GetComponent<RectTransform>();
        }
        private void Update()
        {
        }
        }
}
