// Stand-in for the Unity engine's UnityEngine.WWW: a real HTTP request (System.Net.Http) run in the
// background; EngineHost lets it be seen as done at the start of a frame, and a coroutine yielding
// it waits until then. As in Unity 5, a body is sent with POST, response header names are upper
// case (with "STATUS" for the status line), and error is set for a failed request or an HTTP error.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        private readonly string m_Url;
        internal readonly Task m_Task;
        internal readonly DateTime m_WaitDeadline;
        internal volatile bool m_Done;
        private byte[] m_Bytes = new byte[0];
        private string m_Error;
        private readonly Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
        private Texture2D m_Texture;

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url;
            m_WaitDeadline = DateTime.UtcNow + EngineHost.WwwFrameWait;
            m_Task = Task.Run(() => Send(url, postData, headers));
            EngineHost.s_PendingWww.Add(this);
        }

        private async Task Send(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                using (HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url))
                {
                    if (postData != null)
                        request.Content = new ByteArrayContent(postData);
                    if (headers != null)
                    {
                        foreach (KeyValuePair<string, string> header in headers)
                        {
                            if (request.Content != null && header.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                                request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                            else
                                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                    using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
                    {
                        m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        m_ResponseHeaders["STATUS"] = "HTTP/" + response.Version.ToString(2) + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                        foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers.Concat(response.Content.Headers))
                            m_ResponseHeaders[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
                        if (!response.IsSuccessStatusCode)
                            m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = e is TaskCanceledException ? "Request timeout" : e.GetBaseException().Message;
            }
        }

        public bool isDone
        {
            get { return m_Done; }
        }

        public override bool keepWaiting
        {
            get { return !m_Done; }
        }

        public string error
        {
            get { return m_Done ? m_Error : null; }
        }

        public byte[] bytes
        {
            get { return m_Done ? m_Bytes : new byte[0]; }
        }

        public string text
        {
            get
            {
                byte[] data = bytes;
                int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, start, data.Length - start);
            }
        }

        public Dictionary<string, string> responseHeaders
        {
            get { return m_Done ? m_ResponseHeaders : new Dictionary<string, string>(); }
        }

        public Texture2D texture
        {
            get
            {
                // The texture is made once and then reused, unlike Unity's WWW, where each read of
                // texture allocates a new Texture2D. Read before the request is done, it stays a
                // 2x2 texture with no data loaded, even after the download finishes.
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(2, 2);
                    if (m_Done)
                        m_Texture.LoadImage(m_Bytes);
                }
                return m_Texture;
            }
        }

        // The sound data isn't decoded (no sound is made): the clip only stands for the download.
        public AudioClip GetAudioClip(bool threeD)
        {
            AudioClip clip = new AudioClip();
            clip.name = m_Url.Substring(m_Url.LastIndexOf('/') + 1);
            return clip;
        }

        public void Dispose()
        {
            EngineHost.s_PendingWww.Remove(this);
        }

        public static string EscapeURL(string s)
        {
            return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+");
        }
    }
}
