using UnityEngine;
using Utils;

public class PlayerController : MonoBehaviour
{
    [SerializeField] private Transform cameraTarget;
    [SerializeField] private ThirdPersonCamera thirdPersonCamera;

    public static PlayerController Instance { get; private set; }

    public Transform CameraTarget { get => cameraTarget; }

    private void Awake()
    {
        if (Instance == null)
            Instance = this;
        else
            Destroy(gameObject);
    }

    void Start()
    {
        // The camera reads the player's input, so it gets it before the first frame.
        thirdPersonCamera.SetInputSystem(GetComponent<CrossPlatformInput>());
    }
}
