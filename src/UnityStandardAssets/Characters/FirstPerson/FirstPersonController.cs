using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>
    /// Turns the player and its camera through MouseLook and walks it along its facing by the
    /// "Vertical" axis.
    /// </summary>
    [RequireComponent(typeof (CharacterController))]
    public class FirstPersonController : MonoBehaviour
    {
		public MouseLook m_MouseLook = new MouseLook();
		public float m_WalkSpeed = 5f;

		private Camera m_Camera;
		private CharacterController m_CharacterController;

		private void Start()
		{
			m_CharacterController = GetComponent<CharacterController>();
			m_Camera = Camera.main;
			m_MouseLook.Init(transform, m_Camera.transform);
		}

		private void Update()
		{
			m_MouseLook.LookRotation(transform, m_Camera.transform);

			float vertical = CrossPlatformInputManager.GetAxis("Vertical");
			m_CharacterController.Move(transform.forward * vertical * m_WalkSpeed * Time.deltaTime);
		}
    }
}
