/*
 * Static access to the last awoken instance: ShowMsg puts the text in its label and turns the
 * panel on.
 */
using UnityEngine;
using TMPro;

public class Messenger : MonoBehaviour
{
    [SerializeField] private GameObject panel;
    [SerializeField] private TMP_Text message;

    private static Messenger instance;

    public static void ShowMsg(string msg)
    {
        instance.message.text = msg;
        instance.panel.SetActive(true);
    }

    private void Awake()
    {
        instance = this;
    }
}
