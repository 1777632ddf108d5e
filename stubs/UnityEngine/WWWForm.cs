// Stand-in for the Unity engine's UnityEngine.WWWForm: form fields sent as
// application/x-www-form-urlencoded.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        private readonly StringBuilder m_Data = new StringBuilder();

        /// <summary>
        /// Only text fields can be added here, unlike Unity's WWWForm, which also has
        /// AddBinaryData, so the body is never multipart.
        /// </summary>
        public void AddField(string fieldName, string value)
        {
            if (m_Data.Length > 0)
                m_Data.Append('&');
            m_Data.Append(WWW.EscapeURL(fieldName)).Append('=').Append(WWW.EscapeURL(value ?? string.Empty));
        }

        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(m_Data.ToString()); }
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> result = new Dictionary<string, string>();
                result["Content-Type"] = "application/x-www-form-urlencoded";
                return result;
            }
        }
    }
}
