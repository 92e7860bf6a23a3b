/*
 * Keeps the first instance to wake in Instance, exposing its two joystick transforms; a later one
 * destroys its own GameObject in Awake.
 */
using UnityEngine;

public class InGame_UI_Manager : MonoBehaviour
{
    [SerializeField] private Transform leftJoystick;
    [SerializeField] private Transform rightJoystick;

    public static InGame_UI_Manager Instance { get; private set; }

    public Transform LeftJoystick { get => leftJoystick; }
    public Transform RightJoystick { get => rightJoystick; }

    private void Awake()
    {
        if (Instance == null)
            Instance = this;
        else
            Destroy(gameObject);
    }
}
