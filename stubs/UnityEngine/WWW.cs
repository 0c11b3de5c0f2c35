// Stand-in of the Unity engine (WWW) for this build: file:// read at once, http(s) fetched with HttpClient on a background task, other schemes fail.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient();

        private readonly string m_Url;
        private readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        private volatile bool m_IsDone;
        private byte[] m_Bytes = new byte[0];
        private string m_Error;
        private string m_Text;
        private AssetBundle m_AssetBundle;

        public WWW(string url)
        {
            m_Url = url;
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = Uri.UnescapeDataString(url.Substring("file://".Length));
                try
                {
                    m_Bytes = File.ReadAllBytes(path);
                }
                catch (Exception e)
                {
                    m_Error = "Couldn't open file " + path + ": " + e.Message;
                }
                m_IsDone = true;
            }
            else if (url != null && (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
            {
                Task.Run(Fetch);
            }
            else
            {
                m_Error = "Unsupported URL: " + url;
                m_IsDone = true;
            }
        }

        private async Task Fetch()
        {
            try
            {
                using (HttpResponseMessage resp = await s_Client.GetAsync(m_Url, m_Cancel.Token))
                {
                    byte[] data = await resp.Content.ReadAsByteArrayAsync(m_Cancel.Token);
                    if (resp.IsSuccessStatusCode)
                    {
                        m_Bytes = data;
                    }
                    else
                    {
                        m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = m_Cancel.IsCancellationRequested ? "Request aborted" : e.Message;
            }
            m_IsDone = true;
        }

        public string url
        {
            get { return m_Url; }
        }

        public bool isDone
        {
            get { return m_IsDone; }
        }

        // null on success.
        public string error
        {
            get { return m_IsDone ? m_Error : null; }
        }

        public byte[] bytes
        {
            get { return m_IsDone ? m_Bytes : new byte[0]; }
        }

        public string text
        {
            get
            {
                if (!m_IsDone)
                {
                    return "";
                }
                if (m_Text == null)
                {
                    m_Text = DecodeUtf8(m_Bytes);
                }
                return m_Text;
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (m_AssetBundle == null && m_IsDone && m_Error == null)
                {
                    string name = m_Url;
                    int q = name.IndexOfAny(new[] { '?', '#' });
                    if (q >= 0)
                    {
                        name = name.Substring(0, q);
                    }
                    m_AssetBundle = AssetBundle.Load(m_Bytes, name.Substring(name.LastIndexOf('/') + 1));
                }
                return m_AssetBundle;
            }
        }

        /// <summary>
        /// Only stored here and never read; Unity uses it as the priority of the background thread
        /// that decompresses asset bundles.
        /// </summary>
        public ThreadPriority threadPriority { get; set; } = ThreadPriority.Normal;

        public void Dispose()
        {
            if (!m_IsDone)
            {
                m_Cancel.Cancel();
            }
        }

        // UTF-8 without a leading byte order mark.
        internal static string DecodeUtf8(byte[] data)
        {
            if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF)
            {
                return Encoding.UTF8.GetString(data, 3, data.Length - 3);
            }
            return Encoding.UTF8.GetString(data);
        }
    }
}
