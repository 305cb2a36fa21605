// Stand-in for the Unity engine (not the engine): web requests done with .NET's HttpClient, and
// scene loading through the frame loop.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary> A coroutine that yields one resumes on the first frame after it is done. </summary>
    public class AsyncOperation
    {
        internal Task task;

        public bool isDone { get { return task.IsCompleted; } }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient client = new HttpClient();

        private readonly string url;

        private UnityWebRequest(string url, DownloadHandler downloadHandler)
        {
            this.url = url;
            this.downloadHandler = downloadHandler;
        }

        public DownloadHandler downloadHandler { get; private set; }

        /// <summary> Set only when no answer came; an HTTP error status still hands its body on. </summary>
        public bool isNetworkError { get; private set; }
        /// <summary> Set when the answer has an error status; error then names it. </summary>
        public bool isHttpError { get; private set; }
        public string error { get; private set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, new DownloadHandler());
        }

        internal static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest(uri, new DownloadHandlerTexture());
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            return new UnityWebRequestAsyncOperation { task = Send() };
        }

        private async Task Send()
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    downloadHandler.data = await response.Content.ReadAsByteArrayAsync();
                    isHttpError = !response.IsSuccessStatusCode;
                    error = isHttpError ? "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase : null;
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }

        public void Dispose()
        {
        }
    }

    public class DownloadHandler
    {
        internal byte[] data;

        public string text { get { return data == null ? null : Encoding.UTF8.GetString(data); } }
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        /// <summary> The body decoded as an image, or null if it is none. </summary>
        public Texture2D texture
        {
            get
            {
                Texture2D decoded = new Texture2D(0, 0);
                return data != null && decoded.LoadImage(data) ? decoded : null;
            }
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return UnityWebRequest.GetTexture(uri);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary> After the frame, the scene's objects but the kept ones go and the named scene is built. </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
