/*
 * Holds the contact form's eight input fields and exposes each field's text as a string property
 * that reads and writes the field itself, so no copy can fall behind. The fields are private and
 * serialized, set in the inspector or by the host through reflection with child fields named after
 * each one. A property used before its field is set throws a NullReferenceException.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// The contact form: each value is what its input field holds.
/// </summary>
public class ContactData : MonoBehaviour
{
    [SerializeField] private TMP_InputField brandName;
    [SerializeField] private TMP_InputField description;
    [SerializeField] private TMP_InputField personContact;
    [SerializeField] private TMP_InputField officeNumber;
    [SerializeField] private TMP_InputField email;
    [SerializeField] private TMP_InputField mobileNumber;
    [SerializeField] private TMP_InputField postalDirection;
    [SerializeField] private TMP_InputField pdfUrl;

    public string BrandName { get => brandName.text; set => brandName.text = value; }
    public string Description { get => description.text; set => description.text = value; }
    public string PersonContact { get => personContact.text; set => personContact.text = value; }
    public string OfficeNumber { get => officeNumber.text; set => officeNumber.text = value; }
    public string Email { get => email.text; set => email.text = value; }
    public string MobileNumber { get => mobileNumber.text; set => mobileNumber.text = value; }
    public string PostalDirection { get => postalDirection.text; set => postalDirection.text = value; }
    public string PDF_URL { get => pdfUrl.text; set => pdfUrl.text = value; }
}
