// Stand-in for the Unity engine, written from what src/ calls: not Unity's code.
// WWW and UnityWebRequest: real HTTP downloads (HttpClient); a coroutine that yields a WWW waits
// until it is done.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal static class Http
    {
        internal static readonly HttpClient Client = new HttpClient();

        // Fetches url; the result is the body, or the error text.
        internal static Task<(byte[] body, string error)> Get(string url, CancellationToken cancel)
        {
            return Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage r = await Client.GetAsync(url, cancel))
                    {
                        byte[] body = await r.Content.ReadAsByteArrayAsync(cancel);
                        return r.IsSuccessStatusCode ? (body, null) : (body, string.Format("{0} {1}", (int)r.StatusCode, r.ReasonPhrase));
                    }
                }
                catch (Exception ex)
                {
                    return ((byte[])null, ex.Message);
                }
            });
        }
    }

    public class WWW : IDisposable, IEngineWait
    {
        readonly Task<(byte[] body, string error)> m_task;
        readonly CancellationTokenSource m_cancel = new CancellationTokenSource();

        public WWW(string url)
        {
            this.url = url;
            m_task = Http.Get(url, m_cancel.Token);
        }

        public string url { get; private set; }
        public bool isDone { get { return m_task.IsCompleted; } }
        public string error { get { return isDone ? m_task.Result.error : null; } }
        public byte[] bytes { get { return isDone ? (m_task.Result.body ?? new byte[0]) : new byte[0]; } }
        bool IEngineWait.keepWaiting { get { return !isDone; } }

        public void Dispose() { m_cancel.Cancel(); }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal UnityWebRequest m_request;
        public byte[] data { get { return m_request != null ? m_request.body : null; } }
        public void Dispose() { }
    }

    public class UnityWebRequest : IDisposable
    {
        Task<(byte[] body, string error)> m_task;
        readonly CancellationTokenSource m_cancel = new CancellationTokenSource();

        UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string uri)
        {
            UnityWebRequest r = new UnityWebRequest(uri);
            r.downloadHandler = new DownloadHandler { m_request = r };
            return r;
        }

        public string url { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; }

        /// <summary>
        /// Starts the download and returns nothing, whereas Unity's Send gives an AsyncOperation to
        /// yield on; a caller here polls isDone instead.
        /// </summary>
        public void Send()
        {
            m_task = Http.Get(url, m_cancel.Token);
        }

        internal byte[] body { get { return isDone ? m_task.Result.body : null; } }
        public bool isDone { get { return m_task != null && m_task.IsCompleted; } }
        public bool isError { get { return isDone && m_task.Result.error != null; } }
        public string error { get { return isDone ? m_task.Result.error : null; } }
        /// <summary>
        /// Stays 0 until the whole body has arrived, whereas Unity counts bytes as they come in.
        /// </summary>
        public ulong downloadedBytes { get { return isDone && m_task.Result.body != null ? (ulong)m_task.Result.body.Length : 0UL; } }

        public void Abort() { m_cancel.Cancel(); }
        public void Dispose()
        {
            m_cancel.Cancel();
            if (disposeDownloadHandlerOnDispose && downloadHandler != null)
            {
                downloadHandler.Dispose();
            }
        }
    }
}
