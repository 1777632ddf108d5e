// Stand-in for the headset's Java class com.nortavio.vr.isdk.ISDKPropertyAdapter, which keeps the
// store SDK's signed-in user (row: id, username, password, cookie) and profile on the device. Here the
// row lives in memory for as long as the adapter does. Plugged into the Java bridge at load.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Nortavio
{
    public class ISDKPropertyAdapter
    {
        private const int COLUMN_ID = 1;
        private string[] m_User;
        private string[] m_Info;

        [ModuleInitializer]
        internal static void Plug()
        {
            AndroidJavaReplacements.Register("com.nortavio.vr.isdk.ISDKPropertyAdapter", typeof(ISDKPropertyAdapter));
        }

        // True when a user is stored.
        public bool InitISDK()
        {
            return m_User != null;
        }

        public string GetUser(int index)
        {
            return m_User[index];
        }

        public string GetInfo(int index)
        {
            return m_Info == null ? null : m_Info[index];
        }

        // Stores the user and answers the new row's id.
        public int SetUser(string username, string password, string cookie)
        {
            m_User = new[] { COLUMN_ID.ToString(), username, password, cookie };
            return COLUMN_ID;
        }

        // Stores the profile of the row and answers its id, or 0 when no such row exists.
        public int SetInfo(string columnID, string mobile, string email, string name, string userID,
                           string photo, string bigPhoto, string address, string payInfo)
        {
            if (m_User == null || m_User[0] != columnID) return 0;
            m_Info = new[] { mobile, email, name, userID, photo, bigPhoto, address, payInfo };
            return COLUMN_ID;
        }

        public bool UpdateCookie(string cookie)
        {
            if (m_User == null) return false;
            m_User[3] = cookie;
            return true;
        }

        public bool UpdateInfo(string mobile, string email, string name, string userID,
                               string photo, string bigPhoto, string address, string payInfo)
        {
            if (m_User == null) return false;
            m_Info = new[] { mobile, email, name, userID, photo, bigPhoto, address, payInfo };
            return true;
        }

        public bool DeleteUser()
        {
            bool had = m_User != null;
            m_User = null;
            m_Info = null;
            return had;
        }
    }
}
