/*
 * Saves the stand being edited to the server and loads its pictures and videos onto the stand's
 * projectors. A StandSender assigns MyStandCreatorParamas first. It then either starts
 * SendStandDataToServer to save, or calls ProcessData to show the loaded media. ProcessData can
 * also run from the load button registered in Start. ProcessData turns on every video projector
 * and starts one GetTexture coroutine per panel image and per logo. These coroutines run in
 * parallel and share the loading panel and the stand's height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using HSVPicker;

public class StandCreator : MonoBehaviour
{
    /// <summary>
    /// Holds the most recently parsed server reply; it is replaced on every reply that arrives
    /// without a network or HTTP error.
    /// </summary>
    public Errores error;
    [SerializeField] string url = "https://tradeshow-backend.example/api/Index.php";
    /// <summary>
    /// Assigned in Awake; when a second StandCreator wakes while one is live, the newcomer destroys
    /// its own GameObject and the first keeps the slot.
    /// </summary>
    public static StandCreator Instance { get; private set; }

    void Awake()
    {

        // Unity's Object truth test treats a destroyed instance as false, so an Instance left over
        // from a destroyed object is replaced.
        if (Instance)
            Destroy(gameObject);
        else
            Instance = this;
    }
    /// <summary>
    /// A StandCreatorParamas reference assigned by StandSender. SetContactData, ProcessData and the
    /// image coroutines all read it, so they need it assigned first.
    /// </summary>
    public StandCreatorParamas MyStandCreatorParamas { get; set; }
    /// <summary>
    /// Writes into the object StandSender assigned, so the change is also seen through that
    /// sender's own standCreatorParamas.
    /// </summary>
    public void SetContactData(ContactData contactData)
    {
        MyStandCreatorParamas.contactData = contactData;
    }
    /// <summary>
    /// Must be started with StartCoroutine. The first logo, first two panels, first video and first
    /// two colors are read unconditionally, so shorter arrays throw before any request is made.
    /// Later slots are sent only when present; for example, four image projectors send mampara1 to
    /// mampara4 and no mampara5.
    /// </summary>
    public IEnumerator SendStandDataToServer(StandCreatorParamas standCreatorParamas)
    {
        
        WWWForm form = new WWWForm();
        form.AddField("key", "YOUR_API_KEY");
        form.AddField("token", "YOUR_API_TOKEN");

        form.AddField("request", "SAVESTAND");
        form.AddField("id", PlayerPrefs.GetString("userID"));

        form.AddField("logo1", standCreatorParamas.logoProyectors[0].url.text);
        if (standCreatorParamas.logoProyectors.Length >= 2)
        {
            form.AddField("logo2", standCreatorParamas.logoProyectors[1].url.text);
        }
        if (standCreatorParamas.logoProyectors.Length >= 3)
        {
            form.AddField("logo3", standCreatorParamas.logoProyectors[2].url.text);
        }

        form.AddField("mampara1", standCreatorParamas.imageProyectors[0].url.text);
        form.AddField("mampara2", standCreatorParamas.imageProyectors[1].url.text);
        if (standCreatorParamas.imageProyectors.Length >= 3)
        {
            form.AddField("mampara3", standCreatorParamas.imageProyectors[2].url.text);
        }
        if (standCreatorParamas.imageProyectors.Length >= 4)
        {
            form.AddField("mampara4", standCreatorParamas.imageProyectors[3].url.text);
        }
        if (standCreatorParamas.imageProyectors.Length >= 5)
        {
            form.AddField("mampara5", standCreatorParamas.imageProyectors[4].url.text);
        }

        form.AddField("video1", standCreatorParamas.videoProyectors[0].url.text);
        if (standCreatorParamas.videoProyectors.Length >= 2)
        {
            form.AddField("video2", standCreatorParamas.videoProyectors[1].url.text);
        }


        form.AddField("color1", standCreatorParamas.colors[0]);
        form.AddField("color2", standCreatorParamas.colors[1]);

        if (standCreatorParamas.colors.Length >= 3)
        {
            form.AddField("color3", standCreatorParamas.colors[2]);
        }



        form.AddField("web", standCreatorParamas.socialMediaLinks.WebPage);
        form.AddField("whatsapp", standCreatorParamas.socialMediaLinks.Whatsapp);
        form.AddField("telegram", standCreatorParamas.socialMediaLinks.Telegram);
        form.AddField("enlace1", standCreatorParamas.socialMediaLinks.Facebook);
        form.AddField("enlace2", standCreatorParamas.socialMediaLinks.Instagram);
        form.AddField("enlace3", standCreatorParamas.socialMediaLinks.Twitter);
        form.AddField("enlace4", standCreatorParamas.socialMediaLinks.Messenger);
        form.AddField("enlace5", standCreatorParamas.socialMediaLinks.VideoConference);

        form.AddField("nombre", standCreatorParamas.contactData.BrandName);
        form.AddField("descripcion", standCreatorParamas.contactData.Description);
        form.AddField("contacto", standCreatorParamas.contactData.PersonContact);
        form.AddField("telefono", standCreatorParamas.contactData.OfficeNumber);
        form.AddField("email", standCreatorParamas.contactData.Email);
        form.AddField("celular", standCreatorParamas.contactData.MobileNumber);
        form.AddField("direccion", standCreatorParamas.contactData.PostalDirection);
        form.AddField("extra", standCreatorParamas.contactData.PDF_URL);

        // The int preference is sent as decimal text, and PlayerPrefs yields 0 when it was never
        // set.
        form.AddField("genero", PlayerPrefs.GetInt("mucho").ToString());
        form.AddField("asesor", PlayerPrefs.GetString("pj_json"));

        // The using block disposes the request when the coroutine ends or is stopped.
        using (UnityWebRequest www = UnityWebRequest.Post(url, form))
        {
            // The panel covers only the request itself and is hidden again before the result is
            // examined, including on failure.
            LoadingPanel.Show(true);

            yield return www.SendWebRequest();

            LoadingPanel.Show(false);

            print(www.downloadHandler.text);

            // Transport and HTTP failures get one generic message; only other replies are parsed
            // as JSON.
            if (www.isNetworkError || www.isHttpError)
            {
                Messenger.ShowMsg("Error no esperado de red");
            }
            else
            {
                error = JsonUtility.FromJson<Errores>(www.downloadHandler.text);

                // Code 1009 is the only one treated as a successful save; any other code shows the
                // server's own mensaje text.
                if (error.error.codigo != 1009)
                {
                    Messenger.ShowMsg(error.error.mensaje);
                }
                else
                {
                    Messenger.ShowMsg("Se ha guardado correctamente");
                }

            }
        }
    }

    /// <summary>
    /// first is true for panel images and false for logos; index is the position in that array. An
    /// empty URL exits before showing loading or moving the stand.
    /// </summary>
    IEnumerator GetTexture(ImageProyector imageProyector, bool first, int index)
    {
        if (string.IsNullOrEmpty(imageProyector.url.text))
            yield break;
        using UnityWebRequest request = UnityWebRequestTexture.GetTexture(imageProyector.url.text);
        LoadingPanel.Show(true);

        // The stand is moved to Y 1000 while images load. It is set back to 0 only by the check
        // below.
        StandEditor_UI_Manager.Instance.SetStandY(1000f);

        // The closing check below runs before the result is tested, so a failed logo download can
        // still close loading.
        yield return request.SendWebRequest();

        // Logo downloads (first == false) close loading. This happens when the last logo index
        // finishes, or when any logo finishes while the last logo URL is empty; with no logo URL
        // at all, any panel image closes it. Because downloads run in parallel, earlier ones may
        // still be pending.
        if ((!first && index >= MyStandCreatorParamas.logoProyectors.Length - 1) ||
            (!first && MyStandCreatorParamas.logoProyectors.Length > 1 && string.IsNullOrEmpty(MyStandCreatorParamas.logoProyectors[MyStandCreatorParamas.logoProyectors.Length - 1].url.text)) ||
            (first && System.Array.TrueForAll(MyStandCreatorParamas.logoProyectors, logo => string.IsNullOrEmpty(logo.url.text))))
        {
            LoadingPanel.Show(false);
            StandEditor_UI_Manager.Instance.SetStandY(0f);
        }

        // Failures are only logged; the projector keeps its previous texture and goToHide is left
        // as it was.
        if (request.isNetworkError || request.isHttpError)
        {

            Debug.Log(request.error);
        }
        else
        {
            // The texture is applied only on success, and only then is goToHide deactivated.
            imageProyector.imageScreen.material.mainTexture = ((DownloadHandlerTexture)request.downloadHandler).texture;
            imageProyector.goToHide.SetActive(false);
        }
    }
    /// <summary>
    /// Starts every download in the same call, panels before logos, though they may finish in any
    /// order. An exception while starting, such as a missing array, is printed and the remaining
    /// downloads are not started.
    /// </summary>
    void ProccesImages()
    {
        try
        {
            for (int i = 0; i < MyStandCreatorParamas.imageProyectors.Length; i++)
            {
                StartCoroutine(GetTexture(MyStandCreatorParamas.imageProyectors[i], true, i));
            }
            for (int i = 0; i < MyStandCreatorParamas.logoProyectors.Length; i++)
            {
                StartCoroutine(GetTexture(MyStandCreatorParamas.logoProyectors[i], false, i));
            }
        }
        catch (System.Exception exception)
        {

            print(exception.Message);
        }

    }
    /// <summary>
    /// Turns each video projector on with SetProyector(true); the URLs are set beforehand by
    /// StandSender.
    /// </summary>
    void ProccesVideo()
    {
        for (int i = 0; i < MyStandCreatorParamas.videoProyectors.Length; i++)
        {
            MyStandCreatorParamas.videoProyectors[i].SetProyector(true);
        }
    }
    /// <summary>
    /// Videos are switched on before images start downloading; both read MyStandCreatorParamas,
    /// which must already be assigned.
    /// </summary>
    public void ProcessData()
    {
        ProccesVideo();
        ProccesImages();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Registered in Start, after every Awake, so the UI manager's Instance can be set by then.
        // Each click reloads media from whatever parameters are current.
        HSVPicker.StandEditor_UI_Manager.Instance.LoadDataButton.onClick.AddListener(ProcessData);
    }
}
