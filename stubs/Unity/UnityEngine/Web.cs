// Stand-in for Unity's engine API (UnityEngine): WWW and WWWForm. Real HTTP GET/POST (System.Net.Http) and
// file:// reads, run in the background; isDone turns true when the answer is in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var kv in m_Fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(WWW.EscapeURL(kv.Key)).Append('=').Append(WWW.EscapeURL(kv.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    public class WWW
    {
        static readonly object s_Lock = new object();
        static int s_InFlight;
        /// <summary>
        /// Requests here give up after 30 seconds with the error "Request timeout". Unity's WWW
        /// sets no timeout of its own.
        /// </summary>
        static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool m_Done;
        string m_Error;
        byte[] m_Bytes = new byte[0];

        public WWW(string url) { Start(url, null, null); }
        public WWW(string url, WWWForm form) { Start(url, form.data, form.headers); }
        public WWW(string url, byte[] postData, Hashtable headers)
        {
            var h = new Dictionary<string, string>();
            if (headers != null) foreach (DictionaryEntry e in headers) h[e.Key.ToString()] = e.Value == null ? "" : e.Value.ToString();
            Start(url, postData ?? new byte[0], h);
        }

        public bool isDone { get { return m_Done; } }
        public string error { get { return m_Done ? m_Error : null; } }
        public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
        public string text
        {
            get
            {
                var b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        /// <summary>Blocks until no request is in flight (at most the client timeout): Host.Frame calls it so that
        /// game time, which runs faster than the clock, does not race ahead of the local server's answers.</summary>
        internal static void WaitInFlight()
        {
            var until = DateTime.UtcNow + s_Client.Timeout + TimeSpan.FromSeconds(1);
            lock (s_Lock)
                while (s_InFlight > 0)
                {
                    var left = until - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero) return;
                    Monitor.Wait(s_Lock, left);
                }
        }

        void Start(string url, byte[] post, Dictionary<string, string> headers)
        {
            lock (s_Lock) s_InFlight++;
            Task.Run(async () =>
            {
                try
                {
                    if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                    {
                        var path = Uri.UnescapeDataString(url.Substring(7));
                        if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path);
                        else m_Error = "Couldn't open file " + path;
                        return;
                    }
                    if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                    {
                        m_Error = "<url> malformed";
                        return;
                    }
                    var req = new HttpRequestMessage(post == null ? HttpMethod.Get : HttpMethod.Post, url);
                    string contentType = "application/x-www-form-urlencoded";
                    if (headers != null)
                        foreach (var kv in headers)
                        {
                            if (string.Equals(kv.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = kv.Value;
                            else req.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                        }
                    if (post != null)
                    {
                        req.Content = new ByteArrayContent(post);
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    }
                    using (var resp = await s_Client.SendAsync(req).ConfigureAwait(false))
                    {
                        m_Bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        if (!resp.IsSuccessStatusCode) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    m_Error = e is TaskCanceledException ? "Request timeout" : (e.InnerException ?? e).Message;
                    m_Bytes = new byte[0];
                }
                finally
                {
                    m_Done = true;
                    lock (s_Lock) { s_InFlight--; Monitor.PulseAll(s_Lock); }
                }
            });
        }

        /// <summary>Escapes like Unity: unreserved characters stay, space is '+', everything else %xx of its UTF-8 bytes.</summary>
        public static string EscapeURL(string s)
        {
            if (s == null) return null;
            var sb = new StringBuilder();
            foreach (var b in Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*') sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(((int)b).ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
