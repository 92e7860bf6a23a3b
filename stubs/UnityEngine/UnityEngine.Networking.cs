// Stand-in for Unity's UnityEngine.Networking: real HTTP through HttpClient, done synchronously.
using System;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] data = Array.Empty<byte>();
        public string text => Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture => new Texture2D(data);
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly string url;
        readonly HttpContent content;

        public DownloadHandler downloadHandler = new DownloadHandler();
        public bool isNetworkError, isHttpError;
        public string error;

        internal UnityWebRequest(string url, HttpContent content = null)
        {
            this.url = url;
            this.content = content;
        }

        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri, new FormUrlEncodedContent(formData.fields));

        /// <summary>
        /// Unity's SendWebRequest starts the request and returns an async operation; this one
        /// blocks until the whole answer is read and returns the request itself.
        /// </summary>
        public UnityWebRequest SendWebRequest()
        {
            try
            {
                using var response = client.Send(new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, url) { Content = content });
                downloadHandler.data = response.Content.ReadAsByteArrayAsync().Result;
                isHttpError = (int)response.StatusCode >= 400;
                if (isHttpError)
                    error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
            return this;
        }

        public void Dispose() => content?.Dispose();
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerTexture() };
    }
}
