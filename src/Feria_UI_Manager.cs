using UnityEngine;

public class Feria_UI_Manager : MonoBehaviour
{
    /// <summary>
    /// Set while one of the fair's menus is open, so the camera stays still.
    /// </summary>
    public static bool CantMoveCamera { get; set; }
}
