/*
 * An orbit camera. After each frame's movement it adds input to yaw and pitch, smooths the
 * rotation, and places itself behind PlayerController's target at a fixed distance. SetInputSystem
 * must be called before the first unblocked frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class ThirdPersonCamera : MonoBehaviour
{

    [SerializeField] bool lockCursor;

    [SerializeField] float mouseSensitivity = 10;
    [SerializeField] float dstFromTarget = 2;
    [SerializeField] Vector2 pitchMinMax = new Vector2(-40, 85);

    [SerializeField] float rotationSmoothTime = .12f;
    [SerializeField] Vector3 rotationSmoothVelocity;
    [SerializeField] Vector3 currentRotation;

    float yaw;
    float pitch;
    CrossPlatformInput crossPlatformInput;

    public void SetInputSystem(CrossPlatformInput crossPlatformInput)
    {
        this.crossPlatformInput = crossPlatformInput;
    }
    void LateUpdate()
    {
        if (lockCursor)
        {
            // The cursor is locked only while the camera may move; nothing here unlocks it when
            // movement is blocked.
            if (!Feria_UI_Manager.CantMoveCamera)
            {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
        }

        if (!Feria_UI_Manager.CantMoveCamera)
        {
            if (!LoadingPanel.Loading)
            {
                yaw += crossPlatformInput.CameraX * mouseSensitivity;
                pitch -= crossPlatformInput.CameraY * mouseSensitivity;
                // Pitch is clamped so the view cannot flip; with the defaults it stays between -40
                // and 85 degrees.
                pitch = Mathf.Clamp(pitch, pitchMinMax.x, pitchMinMax.y);

                // SmoothDamp eases toward the target angles over about rotationSmoothTime (0.12 s
                // by default) instead of snapping.
                currentRotation = Vector3.SmoothDamp(currentRotation, new Vector3(pitch, yaw), ref rotationSmoothVelocity, rotationSmoothTime);
                transform.eulerAngles = currentRotation;

                // The camera backs away along its own view direction; with dstFromTarget 2, it
                // sits 2 units from the target point.
                transform.position = PlayerController.Instance.CameraTarget.position - transform.forward * dstFromTarget;
            }
        }
    }

}
