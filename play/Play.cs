// The start: does Unity's part for the stand editor and the fair scene. It builds the scene with the
// values Unity's inspector would hold, sends Awake and Start, then turns each line of standard input
// into what the user does: click, type, pick, mouse, frame, render, show.
// Usage: play editor|fair [server=URL] [key=value …] (key=value go into PlayerPrefs; @file gives a file's text)
using System.Globalization;
using System.Reflection;
using HSVPicker;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityStandardAssets.Water;
using Utils;

public static class Play
{
    /// <summary>
    /// Every object made through New, in creation order; Find, Wake and Send reach no other object.
    /// </summary>
    static readonly List<GameObject> objects = new List<GameObject>();
    static readonly HashSet<GameObject> awoken = new HashSet<GameObject>();

    public static void Main(string[] args)
    {
        Load(args);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            var answer = Command(line);
            if (answer != "")
                Console.WriteLine(answer);
        }
    }

    /// <summary>Loads a scene, destroying the one before, and sends Awake and Start.</summary>
    public static void Load(params string[] args)
    {
        // Destroy only marks objects, so a singleton kept from the old scene now equals null:
        // InGame_UI_Manager.Instance == null holds for the destroyed instance, letting the new
        // one's Awake take over.
        objects.ForEach(UnityEngine.Object.Destroy);
        objects.Clear();
        awoken.Clear();
        string server = null;
        // The first argument names the scene; each later one needs an '=', and splitting into at
        // most 2 parts keeps further '=' in the value, so "title=a=b" stores "a=b" under "title".
        foreach (var pair in args.Skip(1).Select(arg => arg.Split('=', 2)))
        {
            var value = pair[1].StartsWith('@') ? File.ReadAllText(pair[1].Substring(1)) : pair[1];
            if (pair[0] == "server")
                server = value;
            else
                PlayerPrefs.SetString(pair[0], value);
        }
        // Any first argument but "editor" builds the fair.
        if (args[0] == "editor")
            Editor(server);
        else
            Fair();
        // Waking once after the whole build gives every component its serialized fields before
        // Awake, and runs all Awake calls before any Start.
        Wake();
    }

    /// <summary>Runs one user action and returns what it shows; an exception is printed, as Unity's console would.</summary>
    public static string Command(string line)
    {
        // At most three parts, so the last keeps its spaces: "type Email a b c" sets the text "a b
        // c".
        var words = line.Split(' ', 3);
        try
        {
            switch (words[0])
            {
                case "click": Find(words[1]).GetComponent<Button>().onClick.Invoke(); break;
                case "type": Find(words[1]).GetComponent<TMP_InputField>().text = words.Length > 2 ? words[2] : ""; break;
                case "pick":
                    ColorUtility.TryParseHtmlString("#" + words[2], out var color);
                    Find(words[1]).GetComponent<ColorPicker>().CurrentColor = color;
                    break;
                case "mouse":
                    // Invariant culture parses "0.5" alike under any locale; the axes hold for
                    // this one frame only and are cleared so later frames see no movement.
                    Input.axes["Mouse X"] = float.Parse(words[1], CultureInfo.InvariantCulture);
                    Input.axes["Mouse Y"] = float.Parse(words[2], CultureInfo.InvariantCulture);
                    Frame();
                    Input.axes.Clear();
                    break;
                case "frame":
                    // Zero or a negative count runs no frame.
                    for (int i = int.Parse(words[1]); i > 0; i--)
                        Frame();
                    break;
                case "render":
                    Camera.current = Camera.main;
                    Send("OnWillRenderObject");
                    break;
                case "show": return Show(Find(words[1]));
                default: return "unknown command: " + line;
            }
            return "";
        }
        catch (Exception e)
        {
            return e.GetType().Name + ": " + e.Message;
        }
        finally
        {
            // In finally, so objects a command turned on, such as a form shown by a click, get
            // Awake and Start even when the command threw.
            Wake();
        }
    }

    /// <summary>The object of that name, one whose parent is active first.</summary>
    public static GameObject Find(string name) =>
        objects.Where(o => o.name == name).OrderBy(o => (bool)o.transform.parent && !o.transform.parent.gameObject.activeInHierarchy).First();

    // Awake, then Start, for each active object that hasn't had them, until no more get activated.
    static void Wake()
    {
        List<GameObject> fresh;
        // Repeats because an Awake or Start may turn on more objects, which need their own pair;
        // destroyed objects drop out through the o check.
        while ((fresh = objects.Where(o => o && o.activeInHierarchy && !awoken.Contains(o)).ToList()).Count > 0)
        {
            awoken.UnionWith(fresh);
            fresh.ForEach(o => o.SendMessage("Awake"));
            fresh.ForEach(o => o.SendMessage("Start"));
        }
    }

    static void Frame()
    {
        Send("Update");
        Send("LateUpdate");
    }

    /// <summary>
    /// The list is fixed before sending, so a handler that turns objects on or off doesn't change
    /// who gets this message.
    /// </summary>
    static void Send(string message) => objects.Where(o => o && o.activeInHierarchy).ToList().ForEach(o => o.SendMessage(message));

    static string Show(GameObject o)
    {
        Func<WaterRenderer, string> rendered = c => $", {c.GetType().Name} rendered {c.tile?.gameObject.name} for {c.renderingCamera?.gameObject.name}";
        // The object's own state plus a part per component it carries; a renderer whose texture is
        // missing or not a Texture2D reports 0 bytes, and a camera adds the cursor's state, e.g.
        // ", cursor None visible True" while nothing has changed it.
        return $"{o.name}: active {o.activeSelf}, position {o.transform.position}, angles {o.transform.eulerAngles}"
            + Part(o.GetComponent<TMP_InputField>(), c => $", text \"{c.text}\"")
            + Part(o.GetComponent<TMP_Text>(), c => $", message \"{c.text}\"")
            + Part(o.GetComponent<Image>(), c => ", colour " + ColorUtility.ToHtmlStringRGB(c.color))
            + Part(o.GetComponent<Renderer>(), c => $", texture {(c.material.mainTexture as Texture2D)?.GetRawTextureData().Length ?? 0} bytes")
            + Part(o.GetComponent<StandSender>(), c => ", colours " + string.Join(" ", Enumerable.Range(0, c.MaterialsLenght).Select(i => ColorUtility.ToHtmlStringRGB(c.GetMaterial(i).color))))
            + Part(o.GetComponent<VideoPlayer>(), c => $", video \"{c.url}\" playing {c.isPlaying}")
            + Part(o.GetComponent<Camera>(), c => $", cursor {Cursor.lockState} visible {Cursor.visible}")
            + Part(o.GetComponent<PlanarReflection>(), rendered)
            + Part(o.GetComponent<WaterBase>(), rendered);
    }

    /// <summary>
    /// T is only constrained to class, so == compares references and a destroyed component still
    /// gets its part.
    /// </summary>
    static string Part<T>(T component, Func<T, string> text) where T : class => component == null ? "" : text(component);

    static GameObject New(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        objects.Add(o);
        return o;
    }

    // Adds a component and sets its serialized fields, private or public, as the inspector would: name, value, …
    static T Add<T>(GameObject o, params object[] fields) where T : Component, new()
    {
        var component = o.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        return component;
    }

    static TMP_InputField Field(string name, GameObject parent) => Add<TMP_InputField>(New(name, parent));

    // A child input field for each of the form's TMP_InputField fields, named after it.
    static void Fields(Component form)
    {
        // Only non-public fields match, as ContactData's and SocialMediaLinks' are; names keep
        // their case, so "type brandName Acme" sets BrandName, and the "messenger" field stays
        // distinct from the "Messenger" object.
        foreach (var field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(TMP_InputField)))
            field.SetValue(form, Field(field.Name, form.gameObject));
    }

    static void Loading()
    {
        var loading = New("LoadingPanel");
        Add<LoadingPanel>(loading, "panel", New("Loading", loading, false));
    }

    static void Editor(string server)
    {
        // With no server argument the url field is left as the component sets it.
        Add<StandCreator>(New("StandCreator"), server == null ? new object[0] : new object[] { "url", server });
        var camera = Camera.main = Add<Camera>(New("Camera"));
        camera.transform.position = new Vector3(0, 1, -5);
        Loading();
        var messenger = New("Messenger");
        var message = New("Message", messenger, false);
        Add<Messenger>(messenger, "panel", message, "message", Add<TMP_Text>(message));

        var forms = new[] { New("Form0"), New("Form1", null, false), New("Form2", null, false) };
        Fields(Add<ContactData>(forms[1]));
        var social = Add<SocialMediaLinks>(forms[2]);
        Fields(social);
        var pickers = Enumerable.Range(0, 3).Select(i => Add<ColorPicker>(New("Picker" + i, null, false))).ToArray();
        var manager = Add<StandEditor_UI_Manager>(New("StandEditor_UI_Manager"), "loadDataButton", Add<Button>(New("Load")),
            "sendDataToServerButton", Add<Button>(New("Next")), "colorPickers", pickers, "forms", forms);
        Add<Button>(New("Back")).onClick.AddListener(manager.BackForm);

        // Slots of each stand: images, logos, videos, colours; Stand0 has the fewest the code reads, Stand2 the most.
        var sizes = new[] { (2, 1, 1, 2), (3, 2, 1, 3), (5, 3, 2, 3) };
        var senders = new StandSender[sizes.Length];
        var editors = new GameObject[sizes.Length];
        for (int s = 0; s < sizes.Length; s++)
        {
            var (images, logos, videos, colours) = sizes[s];
            var stand = New("Stand" + s, null, false);
            // Each editor hangs under Form0, so it is active in the hierarchy only while Form0 is;
            // it holds that stand's input fields and colour buttons.
            var editor = editors[s] = New("Editor" + s, forms[0], false);
            // One material per colour slot, shared by the stand's sender and the colour button of
            // the same index.
            var materials = Enumerable.Range(0, colours).Select(i => new Material()).ToArray();
            // Input fields go under the editor, screens and placeholders under the stand; these
            // names repeat in every stand, which is why Find prefers an active parent.
            ImageProyector Slot(string name) => new ImageProyector
            {
                url = Field(name, editor),
                imageScreen = Add<Renderer>(New(name + "Screen", stand), "material", new Material()),
                goToHide = New(name + "Placeholder", stand),
            };
            senders[s] = Add<StandSender>(stand, "inEditor", true, "materials", materials, "standCreatorParamas", new StandCreatorParamas
            {
                imageProyectors = Enumerable.Range(0, images).Select(i => Slot("Image" + i)).ToArray(),
                logoProyectors = Enumerable.Range(0, logos).Select(i => Slot("Logo" + i)).ToArray(),
                videoProyectors = Enumerable.Range(0, videos).Select(i => new VideoProyector
                {
                    url = Field("Video" + i, editor),
                    videoScreen = Add<VideoPlayer>(New("Video" + i + "Screen", stand)),
                    goToHide = New("Video" + i + "Placeholder", stand),
                }).ToArray(),
                socialMediaLinks = social,
            });
            for (int i = 0; i < colours; i++)
            {
                var button = New("Color" + i, editor);
                Add<Button>(button);
                Add<Image>(button);
                Add<ColorSelector>(button, "_material", materials[i], "index", i);
            }
        }
        Add<StandEditorView>(New("StandEditorView"), "standCreator", senders, "editors", editors);
    }

    static void Fair()
    {
        var camera = Camera.main = Add<Camera>(New("Camera"));
        var player = New("Player");
        var target = New("Target", player);
        target.transform.position = new Vector3(0, 1.5f, 0);
        // PlayerController.Start looks up CrossPlatformInput on its own object, so it must sit on
        // Player.
        Add<CrossPlatformInput>(player);
        Add<PlayerController>(player, "cameraTarget", target.transform, "thirdPersonCamera", Add<ThirdPersonCamera>(camera.gameObject, "lockCursor", true));
        var ui = New("InGameUI");
        Add<InGame_UI_Manager>(ui, "leftJoystick", New("LeftJoystick", ui).transform, "rightJoystick", New("RightJoystick", ui).transform);
        Add<Feria_UI_Manager>(New("Feria_UI_Manager"));
        Loading();
        var water = New("Water");
        Add<PlanarReflection>(water);
        Add<WaterBase>(water);
        Add<WaterTile>(New("Tile0", water));
        Add<WaterTile>(New("Tile1", water));
        var tile2 = New("Tile2");
        Add<WaterTile>(tile2);
        Add<PlanarReflection>(tile2);
    }
}
