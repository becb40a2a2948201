// Stand-in for UnityEngine.WWW (Unity engine): a real HTTP GET; its reply shows from the next frame on (the host calls WaitPending).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        static readonly List<WWW> pending = new List<WWW>();
        readonly Task task;
        byte[] body = new byte[0];
        string failure;
        bool done;

        public WWW(string url)
        {
            this.url = url;
            task = Get();
            lock (pending) pending.Add(this);
        }

        async Task Get()
        {
            try
            {
                using (HttpResponseMessage r = await client.GetAsync(url).ConfigureAwait(false))
                {
                    body = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e is TaskCanceledException ? "Request timeout" : e.Message;
            }
        }

        public string url { get; }
        public string error { get { return done ? failure : null; } }
        public byte[] bytes { get { return done ? body : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public override bool keepWaiting { get { return !done; } }
        /// <summary>
        /// Dispose does nothing in this stub; in Unity it aborts a request that is still running.
        /// </summary>
        public void Dispose() { }

        // Host API: waits (10 s at most in all) for every started request, then makes the finished ones done.
        public static void WaitPending()
        {
            WWW[] all;
            lock (pending) all = pending.ToArray();
            Stopwatch watch = Stopwatch.StartNew();
            foreach (WWW w in all)
            {
                int left = 10000 - (int)watch.ElapsedMilliseconds;
                if (left > 0) try { w.task.Wait(left); } catch (AggregateException) { }
                if (w.task.IsCompleted)
                {
                    w.done = true;
                    lock (pending) pending.Remove(w);
                }
            }
        }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
    }
}
