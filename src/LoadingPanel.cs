/*
 * Static access to the last awoken instance's panel: Show toggles it, and Loading is false without
 * an instance.
 */
using UnityEngine;

public class LoadingPanel : MonoBehaviour
{
    [SerializeField] private GameObject panel;

    private static LoadingPanel instance;

    public static bool Loading { get => instance && instance.panel.activeSelf; }

    public static void Show(bool show)
    {
        instance.panel.SetActive(show);
    }

    private void Awake()
    {
        instance = this;
    }
}
