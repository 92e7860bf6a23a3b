/*
 * Holds one stand layout's parameters and the materials that show its colors. When inEditor is
 * set, Start registers this sender with the UI manager. It then fills the parameters from the JSON
 * saved under "standData", recolors the materials, and asks StandCreator to load media. SendData
 * hands these parameters to StandCreator and starts the save request.
 */
using UnityEngine;
using HSVPicker;
public class StandSender : MonoBehaviour
{


    public StandCreatorParamas standCreatorParamas;
    [SerializeField] Material[] materials;
    [SerializeField] bool inEditor;
    /// <summary>
    /// Parsed download; only its first item is ever used.
    /// </summary>
    StandsDownloaded stands;
    public Material GetMaterial(int index)
    {
        return materials[index];
    }
    public int MaterialsLenght
    {
        get
        {
            return materials.Length;
        }
    }
    public void SendData()
    {
        print("Sending Data");
        StandCreator.Instance.MyStandCreatorParamas.SetColors(materials);

        // From here StandCreator and this sender share one parameters object, so the save sends
        // this sender's current values.
        StandCreator.Instance.MyStandCreatorParamas = standCreatorParamas;

        // The coroutine runs on this sender, so deactivating or destroying this GameObject stops
        // the save partway.
        StartCoroutine(StandCreator.Instance.SendStandDataToServer(StandCreator.Instance.MyStandCreatorParamas));
    }
    void DownloadData()
    {
        // Any exception in this method, such as an empty items list, is caught in Start and
        // printed. The steps after the failing line are then skipped.
        stands = JsonUtility.FromJson<StandsDownloaded>(PlayerPrefs.GetString("standData"));

        // Colors are first taken from the materials and then overwritten below by the downloaded
        // values for the first two or three slots.
        standCreatorParamas.SetColors(materials);
        standCreatorParamas.contactData = StandEditor_UI_Manager.Instance.ContactData;
    
        standCreatorParamas.contactData.BrandName = stands.items[0].nombre;
        standCreatorParamas.contactData.Description = stands.items[0].descripcion;
        standCreatorParamas.contactData.PersonContact = stands.items[0].contacto;
        standCreatorParamas.contactData.OfficeNumber = stands.items[0].telefono;
        standCreatorParamas.contactData.Email = stands.items[0].email;
        standCreatorParamas.contactData.MobileNumber = stands.items[0].celular;
        standCreatorParamas.contactData.PostalDirection = stands.items[0].direccion;
        standCreatorParamas.contactData.PDF_URL = stands.items[0].extra;

        standCreatorParamas.imageProyectors[0].url.text = stands.items[0].mampara1;
        standCreatorParamas.imageProyectors[1].url.text = stands.items[0].mampara2;
        if (standCreatorParamas.imageProyectors.Length >= 3)
        {
            standCreatorParamas.imageProyectors[2].url.text = stands.items[0].mampara3;
        }
        if (standCreatorParamas.imageProyectors.Length >= 4)
        {
            standCreatorParamas.imageProyectors[3].url.text = stands.items[0].mampara4;
        }
        if (standCreatorParamas.imageProyectors.Length >= 5)
        {
            standCreatorParamas.imageProyectors[4].url.text = stands.items[0].mampara5;
        }

        standCreatorParamas.videoProyectors[0].url.text = stands.items[0].video1;
        if (standCreatorParamas.videoProyectors.Length >= 2)
        {
            standCreatorParamas.videoProyectors[1].url.text = stands.items[0].video2;
        }

        standCreatorParamas.logoProyectors[0].url.text = stands.items[0].logo1;
        if (standCreatorParamas.logoProyectors.Length >= 2)
        {
            standCreatorParamas.logoProyectors[1].url.text = stands.items[0].logo2;
        }
        if (standCreatorParamas.logoProyectors.Length >= 3)
        {
            standCreatorParamas.logoProyectors[2].url.text = stands.items[0].logo3;
        }

        // Stored colors lack the leading '#', which TryParseHtmlString needs for hex; for example,
        // "FF0000" becomes "#FF0000".
        standCreatorParamas.colors[0] = "#" + stands.items[0].color1;
        standCreatorParamas.colors[1] = "#" + stands.items[0].color2;
        // The third color depends on the material count rather than on the colors array length.
        if (materials.Length >= 3)
        {
            standCreatorParamas.colors[2] = "#" + stands.items[0].color3;
        }

        standCreatorParamas.socialMediaLinks.WebPage = stands.items[0].web;
        standCreatorParamas.socialMediaLinks.Whatsapp = stands.items[0].whatsapp;
        standCreatorParamas.socialMediaLinks.Telegram = stands.items[0].telegram;
        standCreatorParamas.socialMediaLinks.Facebook = stands.items[0].enlace1;
        standCreatorParamas.socialMediaLinks.Instagram = stands.items[0].enlace2;
        standCreatorParamas.socialMediaLinks.Twitter = stands.items[0].enlace3;
        standCreatorParamas.socialMediaLinks.Messenger = stands.items[0].enlace4;
        standCreatorParamas.socialMediaLinks.VideoConference = stands.items[0].enlace5;


        // Must be assigned before ProcessData, because StandCreator loads media from its own
        // reference.
        StandCreator.Instance.MyStandCreatorParamas = standCreatorParamas;

        SetMaterialsColor();

        StandCreator.Instance.ProcessData();
    }
    /// <summary>
    /// Reads colors[i] for each material, so colors must be at least as long as materials. A string
    /// that does not parse leaves that material's color unchanged.
    /// </summary>
    void SetMaterialsColor()
    {
        for (int i = 0; i < materials.Length; i++)
        {
            Color col;
            if (ColorUtility.TryParseHtmlString(standCreatorParamas.colors[i], out col))
            {
                materials[i].SetColor("_Color", col);
            }
        }
    }
    private void Start()
    {
        if (inEditor)
        {
            // Registered before downloading, so the UI manager points at this sender even when the
            // download fails.
            StandEditor_UI_Manager.Instance.CurrentStandSender = this;
            try
            {
                DownloadData();
            }
            catch (System.Exception exception)
            {
                print("Error descargando datos: " + exception);
            }
        }
    }
}
