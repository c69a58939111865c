// Stand-in for UnityEngine.Networking: UnityWebRequest, DownloadHandler (over System.Net.Http.HttpClient)
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
        public byte[] data { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        static readonly System.Collections.Generic.List<Task> pending = new System.Collections.Generic.List<Task>();

        // While a request is out, a frame lasts its delta time on the wall clock too, so the game's waits and
        // the network's answer meet as on a device.
        static UnityWebRequest() => EngineLoop.OnFrame += () =>
        {
            Task[] tasks;
            lock (pending) { pending.RemoveAll(t => t.IsCompleted); tasks = pending.ToArray(); }
            if (tasks.Length > 0) Task.WaitAny(tasks, (int)(Time.deltaTime * 1000));
        };

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isDone { get; private set; }

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET");

        [Obsolete("Use SendWebRequest()")]
        public AsyncOperation Send() => SendWebRequest();

        // Runs on a background task; the operation is done when the response (or the failure) is in.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // Nothing here stops the same request from being sent a second time, while Unity
            // throws when a request that was already sent is sent again.
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            var task = Task.Run(async () =>
            {
                try
                {
                    using (var resp = await client.SendAsync(new HttpRequestMessage(new HttpMethod(method), url)))
                    {
                        responseCode = (long)resp.StatusCode;
                        downloadHandler.data = await resp.Content.ReadAsByteArrayAsync();
                        downloadHandler.text = System.Text.Encoding.UTF8.GetString(downloadHandler.data);
                        if (!resp.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode + " " + resp.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    isNetworkError = true;
                    error = e is TaskCanceledException ? "Request timeout" : e.GetBaseException().Message;
                }
                isDone = true;
                op.Complete();
            });
            lock (pending) pending.Add(task);
            return op;
        }

        /// <summary>
        /// Dispose does nothing in this stub, while Unity's Dispose releases the request and its
        /// handlers.
        /// </summary>
        public void Dispose() { }
    }
}
