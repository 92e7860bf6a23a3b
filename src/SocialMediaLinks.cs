/*
 * Holds the social links form's eight input fields and exposes each field's text as a string
 * property that reads and writes the field itself. The fields are private and serialized, set in
 * the inspector or by the host through reflection, and a property used before its field is set
 * throws a NullReferenceException. Inside this class the name Messenger means the string property,
 * not the Messenger component.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// The social links form: each value is what its input field holds.
/// </summary>
public class SocialMediaLinks : MonoBehaviour
{
    [SerializeField] private TMP_InputField webPage;
    [SerializeField] private TMP_InputField whatsapp;
    [SerializeField] private TMP_InputField telegram;
    [SerializeField] private TMP_InputField facebook;
    [SerializeField] private TMP_InputField instagram;
    [SerializeField] private TMP_InputField twitter;
    [SerializeField] private TMP_InputField messenger;
    [SerializeField] private TMP_InputField videoConference;

    public string WebPage { get => webPage.text; set => webPage.text = value; }
    public string Whatsapp { get => whatsapp.text; set => whatsapp.text = value; }
    public string Telegram { get => telegram.text; set => telegram.text = value; }
    public string Facebook { get => facebook.text; set => facebook.text = value; }
    public string Instagram { get => instagram.text; set => instagram.text = value; }
    public string Twitter { get => twitter.text; set => twitter.text = value; }
    public string Messenger { get => messenger.text; set => messenger.text = value; }
    public string VideoConference { get => videoConference.text; set => videoConference.text = value; }
}
