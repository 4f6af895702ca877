/*
 * Turns a first-person character by yaw and its camera by pitch, from either mouse axes or a
 * one-finger touch drag, and manages cursor locking. The target rotations set by Init are kept
 * between frames: LookRotation adds mouse deltas to them, while NotLookRotation replaces them with
 * absolute angles taken from the drag. Both methods then slerp or snap the transforms toward the
 * targets and refresh the cursor lock, so Init must run before either.
 */
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Characters.FirstPerson
{
    [Serializable]
    public class MouseLook
    {
		public bool smooth;

		/// <summary>
		/// The touch position and angles saved when a drag begins; moves are measured from these
		/// points.
		/// </summary>
		private Vector3 firstpoint;
		private Vector3 secondpoint;
		private float xAngle = 0.0f;
		private float yAngle = 0.0f;
		private float xAngTemp = 0.0f;
		private float yAngTemp = 0.0f;
		private bool m_Dragging;

        public float XSensitivity = 2f;
        public float YSensitivity = 2f;
        public bool clampVerticalRotation = true;
        public float MinimumX = -90F;
        public float MaximumX = 90F;
		public float smoothTime = 5f;
		public bool lockCursor = true;

		private Quaternion m_CharacterTargetRot;
		private Quaternion m_CameraTargetRot;
		public bool isNeedCameraUpdate;

		private bool m_cursorIsLocked = true;

		public void Init(Transform character, Transform camera)
		{
			m_CharacterTargetRot = character.localRotation;
			m_CameraTargetRot = camera.localRotation;

			xAngle = 0f;
			yAngle = 0f;
			// The angles are reset to 0 and the camera is given the identity world rotation.
			camera.rotation = Quaternion.Euler (yAngle, xAngle, 0f);
		}


		public void LookRotation(Transform character, Transform camera)
		{
			// Mouse X turns the character; Mouse Y pitches the camera, and it is negated so that
			// moving up looks up.
			float yRot = CrossPlatformInputManager.GetAxis("Mouse X") * XSensitivity;
			float xRot = CrossPlatformInputManager.GetAxis("Mouse Y") * YSensitivity;

			m_CharacterTargetRot *= Quaternion.Euler (0f, yRot, 0f);
			m_CameraTargetRot *= Quaternion.Euler (-xRot, 0f, 0f);

			if(clampVerticalRotation)
				m_CameraTargetRot = ClampRotationAroundXAxis (m_CameraTargetRot);

			if(smooth)
			{
				// The factor is smoothTime * deltaTime, for example 5 * 0.02 = 0.1, so 10% of the
				// remaining gap is closed each frame.
				character.localRotation = Quaternion.Slerp (character.localRotation, m_CharacterTargetRot,
					smoothTime * Time.deltaTime);
				camera.localRotation = Quaternion.Slerp (camera.localRotation, m_CameraTargetRot,
					smoothTime * Time.deltaTime);
			}
			else
			{
				character.localRotation = m_CharacterTargetRot;
				camera.localRotation = m_CameraTargetRot;
			}

			// This runs after the rotation above and zeroes the main camera's local x angle.
			UpdateCameraPos ();
			UpdateCursorLock();
		}

		private void UpdateCameraPos()
		{
			GameObject c = Camera.main.gameObject;
			c.transform.localEulerAngles = new Vector3 (0, c.transform.localEulerAngles.y, c.transform.localEulerAngles.z);
			isNeedCameraUpdate = false;
		}

		public void NotLookRotation(Transform character, Transform camera, int mId)
		{
			// Input is read only when the touch with index mId exists; an mId of -1 skips input,
			// but the previous targets are still applied.
			if (Input.touchCount >= mId + 1 && mId != -1)
			{
				if (Input.GetTouch (mId).phase == TouchPhase.Began) 
				{
					firstpoint = Input.GetTouch (mId).position;
					xAngTemp = xAngle;
					yAngTemp = yAngle;
				} 

				if (Input.GetTouch (mId).phase == TouchPhase.Moved) 
				{
					secondpoint = Input.GetTouch (mId).position;
					// A drag across the full screen width adds 180° of yaw and across the full
					// height 90° of pitch; for example, 540 px on a 1080 px wide screen gives
					// +90°, and dragging up lowers yAngle.
					xAngle = xAngTemp + (secondpoint.x - firstpoint.x) * 180.0f / Screen.width;
					yAngle = yAngTemp - (secondpoint.y - firstpoint.y) * 90.0f / Screen.height;

					// Touch pitch is kept within -50° to 65°, separately from MinimumX and
					// MaximumX.
					if (yAngle > 65.0f) {
						yAngle = 65.0f;
					}

					if (yAngle < -50.0f) {
						yAngle = -50.0f;
					}
					// Absolute targets replace whatever the mouse path accumulated.
					m_CameraTargetRot = Quaternion.Euler (yAngle, 0.0f, 0.0f);
					m_CharacterTargetRot = Quaternion.Euler (0.0f, xAngle, 0.0f);
				}
			}

			if(smooth)
			{
				character.localRotation = Quaternion.Slerp (character.localRotation, m_CharacterTargetRot,
					smoothTime * Time.deltaTime);
				camera.localRotation = Quaternion.Slerp (camera.localRotation, m_CameraTargetRot,
					smoothTime * Time.deltaTime);
			}
			else
			{
				character.localRotation = m_CharacterTargetRot;
				camera.localRotation = m_CameraTargetRot;
			}

			UpdateCursorLock();
		}

        public void SetCursorLock(bool value)
        {
            lockCursor = value;
            // Turning the lock off frees and shows the cursor at once; turning it on takes effect
            // at the next UpdateCursorLock.
            if(!lockCursor)
            {//we force unlock the cursor if the user disable the cursor locking helper
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }
        }

        public void UpdateCursorLock()
        {
            //if the user set "lockCursor" we check & properly lock the cursos
            if (lockCursor)
            {
				InternalLockUpdate();
            }
        }

        private void InternalLockUpdate()
        {
            // Releasing Escape unlocks and releasing the left button relocks; with neither, the
            // previous state is kept.
            if(Input.GetKeyUp(KeyCode.Escape))
            {
                m_cursorIsLocked = false;
            }
            else if(Input.GetMouseButtonUp(0))
            {
                m_cursorIsLocked = true;
            }

            if (m_cursorIsLocked)
            {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
            else if (!m_cursorIsLocked)
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }
        }

        Quaternion ClampRotationAroundXAxis(Quaternion q)
        {
            // Dividing by w leaves x equal to tan of half the pitch, so the angle is 2·atan(x).
            q.x /= q.w;
            q.y /= q.w;
            q.z /= q.w;
            q.w = 1.0f;

            float angleX = 2.0f * Mathf.Rad2Deg * Mathf.Atan (q.x);

            angleX = Mathf.Clamp (angleX, MinimumX, MaximumX);

			// For example, 100° clamps to 90° and x becomes tan(45°) = 1.
			q.x = Mathf.Tan(0.5f * Mathf.Deg2Rad * angleX);
            return q;
        }
    }
}
