// Plain stand-in for Unity's WWW: a real file:// read or http:// GET, done when constructed.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static HttpClient s_Client = new HttpClient() { Timeout = TimeSpan.FromSeconds(10) };

        string m_Url;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        AssetBundle m_Bundle;

        public WWW(string url)
        {
            m_Url = url;
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                    m_Bytes = File.ReadAllBytes(url.Substring(7));
                else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    HttpResponseMessage response = s_Client.GetAsync(url).Result;
                    m_Bytes = response.Content.ReadAsByteArrayAsync().Result;
                    if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                else m_Error = "<url> malformed";
            }
            catch (Exception e)
            {
                m_Error = e.GetBaseException().Message;
            }
        }

        public override bool keepWaiting { get { return !isDone; } }

        public bool isDone { get { return true; } }

        public float progress { get { return 1f; } }

        public string error { get { return m_Error; } }

        public byte[] bytes { get { return m_Bytes; } }

        // A blank texture: nothing is decoded or drawn here.
        public Texture2D texture { get { return new Texture2D(8, 8); } }

        // Data that starts with the AssetBundle signature "UnityFS" is a bundle (holding no assets: none are
        // built for this stand-in); other data is not one.
        public AssetBundle assetBundle
        {
            get
            {
                if (m_Bundle == null && System.Text.Encoding.ASCII.GetString(m_Bytes).StartsWith("UnityFS")) m_Bundle = new AssetBundle();
                if (m_Bundle == null) Debug.LogError("The AssetBundle '" + m_Url + "' can't be loaded: the data is not an AssetBundle.");
                return m_Bundle;
            }
        }

        public void Dispose()
        {
        }
    }
}
