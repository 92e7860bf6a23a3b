// Stand-in for the stand backend, which can't be had here: api/Index.php (request SAVESTAND) and the
// stands' files. Usage: Backend PREFIX FOLDER, e.g. http://127.0.0.1:8080/ play
using System.Net;
using System.Text.Json;
using System.Web;

public static class Backend
{
    public const int Saved = 1009, NoUser = 1002, UnknownRequest = 1001;

    public static void Main(string[] args)
    {
        Start(args[0], args[1]);
        Console.WriteLine("Serving " + args[1] + " on " + args[0]);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Listens on the prefix (loopback) and serves the folder until the listener is stopped.</summary>
    public static HttpListener Start(string prefix, string folder)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                var context = listener.GetContext();
                try { Answer(context, folder); }
                catch (Exception e) { Console.WriteLine(e.Message); }
                finally { context.Response.Close(); }
            }
        });
        return listener;
    }

    static void Answer(HttpListenerContext context, string folder)
    {
        var request = context.Request;
        if (request.HttpMethod == "POST" && request.Url.AbsolutePath.EndsWith("/Index.php"))
        {
            var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
            var (code, message) = Post(form.AllKeys.ToDictionary(key => key, key => form[key]), folder);
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(JsonSerializer.SerializeToUtf8Bytes(new { error = new { codigo = code, mensaje = message } }));
            return;
        }
        var file = Path.Combine(folder, request.Url.AbsolutePath.TrimStart('/'));
        if (File.Exists(file))
            context.Response.OutputStream.Write(File.ReadAllBytes(file));
        else
            context.Response.StatusCode = 404;
    }

    static (int, string) Post(Dictionary<string, string> fields, string folder)
    {
        if (fields.GetValueOrDefault("request") != "SAVESTAND")
            return (UnknownRequest, "Petición no reconocida");
        var id = fields.GetValueOrDefault("id");
        if (string.IsNullOrEmpty(id))
            return (NoUser, "Falta el usuario del stand");
        Directory.CreateDirectory(Path.Combine(folder, "stands"));
        File.WriteAllText(Path.Combine(folder, "stands", id + ".json"), JsonSerializer.Serialize(new { items = new[] { fields } }));
        return (Saved, "Stand guardado");
    }
}
