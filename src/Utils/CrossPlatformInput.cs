/*
 * Reads movement as raw, unsmoothed keyboard axes and camera motion as smoothed mouse axes. At
 * start it hides both on-screen joysticks held by the in-game UI singleton, which must already
 * exist by then.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace Utils
{
    public class CrossPlatformInput : MonoBehaviour
    {
        public float Vertical
        {
            get
            {
                return Input.GetAxisRaw("Vertical");
            }
        }

        public float Horizontal
        {
            get
            {
                return Input.GetAxisRaw("Horizontal");
            }
        }
        public float CameraX
        {
            get
            {
                // GetAxis on the mouse axes returns the motion since the last frame, scaled by the
                // Input Manager's sensitivity.
                return Input.GetAxis("Mouse X");
            }
        }

        public float CameraY
        {
            get
            {
                return Input.GetAxis("Mouse Y");
            }
        }

        private void Start()
        {
            InGame_UI_Manager.Instance.LeftJoystick.gameObject.SetActive(false);
            InGame_UI_Manager.Instance.RightJoystick.gameObject.SetActive(false);
        }
    }
}
