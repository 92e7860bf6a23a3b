/*
 * Drives the stand editor scene through Play.Load and Play.Command against an HTTP backend on
 * loopback, then checks form text, which objects are active, textures, colours and the saved JSON.
 * Each test instance makes a temp folder holding blank.png, starts Backend on a port taken from
 * FreePort, and Dispose stops that backend and deletes the folder. Load builds the editor
 * arguments from play/stand.json with its links rewritten to this server, then appends each test's
 * overrides. Save's three Next clicks end in the stand being written, which the tests read back
 * from stands/7.json to match userID=7.
 */
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using TMPro;
using UnityEngine;
using UnityEngine.Video;
using Xunit;

// The scenes' singletons are static, so tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The stand editor as the README runs it, against the backend stand-in on a free loopback port.</summary>
public class EditorTests : IDisposable
{
    /// <summary>
    /// Field initializers run before the constructor body, so folder and server are set when the
    /// constructor copies the image and starts the backend.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName;
    readonly string server = $"http://127.0.0.1:{FreePort()}/";
    readonly HttpListener backend;

    public EditorTests()
    {
        // Links to server + "blank.png" are served from this copy, so its byte count is what a
        // loaded texture reports.
        File.Copy(PlayFile("blank.png"), Path.Combine(folder, "blank.png"));
        backend = Backend.Start(server, folder);
    }

    public void Dispose()
    {
        // The backend is stopped first, then the folder and any stands saved into it are removed
        // recursively.
        backend.Stop();
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Binding port 0 makes the OS pick an unused loopback port. The listener is stopped at once so
    /// the number can be bound again. SaveFailuresShowTheirMessage takes a second such port with
    /// nothing listening on it.
    /// </summary>
    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// Walks four directories up from the test output directory to reach the play folder.
    /// </summary>
    static string PlayFile(string name) => Path.Combine(AppContext.BaseDirectory, "../../../../play", name);

    // play/stand.json, its links pointed at this backend; later arguments override earlier ones.
    void Load(params string[] args) => Play.Load(new[] { "editor", "server=" + server + "api/Index.php", "userID=7", "standType=2",
        "standData=" + File.ReadAllText(PlayFile("stand.json")).Replace("http://127.0.0.1:8080/", server) }.Concat(args).ToArray());

    static string Text(string name) => Play.Find(name).GetComponent<TMP_InputField>().text;
    static bool Active(string name) => Play.Find(name).activeSelf;
    /// <summary>
    /// Texture(0) is what a screen reports when its download failed, as with the 404 panel.
    /// </summary>
    static string Texture(long bytes) => $"texture {bytes} bytes";
    /// <summary>
    /// Static, so the file length is read once for all tests.
    /// </summary>
    static readonly long blankBytes = new FileInfo(PlayFile("blank.png")).Length;

    /// <summary>
    /// Two clicks reach Form2, as NextAndBackStepThroughTheForms shows. The third sends the stand.
    /// </summary>
    static void Save()
    {
        for (int i = 0; i < 3; i++)
            Play.Command("click Next");
    }

    [Fact]
    public void LoadFillsTheFormsAndTheStand()
    {
        Load();

        Assert.Equal("Muebles Sol", Text("brandName"));
        Assert.Equal(server + "catalogo.pdf", Text("pdfUrl"));
        Assert.Equal("@mueblessol", Text("telegram"));
        Assert.Equal("https://meet.example/mueblessol", Text("videoConference"));
        Assert.Equal(server + "blank.png", Text("Logo2"));
        Assert.Contains("colours 1E90FF FFD700 2E8B57", Play.Command("show Stand2"));
        var video = Play.Find("Video0Screen").GetComponent<VideoPlayer>();
        Assert.Equal("https://dl.dropbox.com/s/stand/video.mp4?dl=1", video.url);
        Assert.True(video.isPlaying);
        Assert.False(Active("Video0Placeholder"));
        Assert.Contains(Texture(blankBytes), Play.Command("show Image0Screen"));
        Assert.False(Active("Image0Placeholder"));
        Assert.False(Active("Logo2Placeholder"));
        // mampara5 answers 404.
        Assert.Contains(Texture(0), Play.Command("show Image4Screen"));
        // A failed image keeps its placeholder visible.
        Assert.True(Active("Image4Placeholder"));
        Assert.False(Active("Loading"));
        // Stand2 is back at y 0 once loading ends. Form1 lifts it to 1000.
        Assert.Equal(0, Play.Find("Stand2").transform.position.y);

        // An empty standData override, coming later in the arguments, clears every field and
        // brings the placeholders back.
        Load("standData=");
        Assert.Equal("", Text("brandName"));
        Assert.Equal("", Text("Image0"));
        Assert.True(Active("Image0Placeholder"));
    }

    [Fact]
    public void LoadButtonShowsAChangedLink()
    {
        Load();
        Play.Command("type Image4 " + server + "blank.png");
        Play.Command("click Load");

        Assert.Contains(Texture(blankBytes), Play.Command("show Image4Screen"));
        Assert.False(Active("Image4Placeholder"));

        // With every logo link cleared a panel image ends loading; a video link without dl=0 is kept.
        Play.Command("type Logo0");
        Play.Command("type Logo1");
        Play.Command("type Logo2");
        Play.Command("type Video1 " + server + "promo.mp4");
        Play.Command("click Load");
        // Loading is hidden again even though no logo is left to load.
        Assert.False(Active("Loading"));
        Assert.Equal(0, Play.Find("Stand2").transform.position.y);
        Assert.Equal(server + "promo.mp4", Play.Find("Video1Screen").GetComponent<VideoPlayer>().url);
    }

    [Fact]
    public void NextAndBackStepThroughTheForms()
    {
        Load();
        Play.Command("click Next");
        // The Load button is shown only with Form0.
        Assert.True(Active("Form1") && !Active("Form0") && !Active("Load"));
        Assert.Equal(1000, Play.Find("Stand2").transform.position.y);

        Play.Command("click Next");
        Assert.True(Active("Form2") && !Active("Form1"));
        Assert.Equal(0, Play.Find("Stand2").transform.position.y);

        Play.Command("click Back");
        // Back from Form2 returns straight to Form0, not Form1.
        Assert.True(Active("Form0") && !Active("Form2") && Active("Load"));
    }

    [Fact]
    public void ColourButtonOpensItsPickerAndPickingColoursTheStand()
    {
        Load();
        Play.Command("click Color1");
        // Only the clicked colour's picker opens, so with Color1 just Picker1 is active.
        Assert.Equal(new[] { false, true, false }, new[] { "Picker0", "Picker1", "Picker2" }.Select(Active));

        Play.Command("pick Picker1 00FF00");
        Assert.Contains("colours 1E90FF 00FF00 2E8B57", Play.Command("show Stand2"));
        Assert.Contains("colour 00FF00", Play.Command("show Color1"));
    }

    [Fact]
    public void SaveSendsTheEditedStand()
    {
        // mucho=1 comes back as genero "1" and pj_json as asesor in the saved item.
        Load("mucho=1", "pj_json={\"pj\":2}");
        Play.Command("type brandName Muebles Sol y Sombra");
        Play.Command("pick Picker2 AA00CC");
        Save();

        var saved = JsonDocument.Parse(File.ReadAllText(Path.Combine(folder, "stands", "7.json"))).RootElement.GetProperty("items")[0];
        Assert.Equal("Muebles Sol y Sombra", saved.GetProperty("nombre").GetString());
        // color1 keeps its stand.json value; only color3 takes the picked colour.
        Assert.Equal("1E90FF", saved.GetProperty("color1").GetString());
        Assert.Equal("AA00CC", saved.GetProperty("color3").GetString());
        Assert.Equal("1", saved.GetProperty("genero").GetString());
        Assert.Equal("{\"pj\":2}", saved.GetProperty("asesor").GetString());
        Assert.Contains("message \"Se ha guardado correctamente\"", Play.Command("show Message"));
    }

    [Fact]
    public void SaveFailuresShowTheirMessage()
    {
        // An empty userID stops the save with a message.
        Load("userID=");
        Save();
        Assert.Contains("message \"Falta el usuario del stand\"", Play.Command("show Message"));

        // Nothing listens on this fresh port, so the request fails with the network error, and
        // Loading must still end hidden.
        Load($"server=http://127.0.0.1:{FreePort()}/api/Index.php");
        Save();
        Assert.Contains("message \"Error no esperado de red\"", Play.Command("show Message"));
        Assert.False(Active("Loading"));
    }

    [Theory]
    [InlineData(0, 0.5f)]
    [InlineData(1, 0f)]
    [InlineData(2, -1f)]
    public void StandTypeShowsItsStandAndPlacesTheCamera(int type, float z)
    {
        // Each standType activates only its own Stand and Editor pair and moves the camera to z =
        // -5 + offset. For example, type 2 gives -6.
        Load("standType=" + type);
        for (int i = 0; i < 3; i++)
            Assert.Equal(i == type, Active("Stand" + i) && Active("Editor" + i));
        Assert.Equal(-5 + z, Camera.main.transform.position.z);
    }
}
