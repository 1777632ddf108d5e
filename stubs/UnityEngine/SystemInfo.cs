// Stand-in for the Unity engine's UnityEngine.SystemInfo: facts about this machine, read as Unity's
// Linux player does (the board's product name; an id derived from the machine id).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceModel
        {
            get
            {
                string model = ReadLine("/sys/class/dmi/id/product_name");
                return string.IsNullOrEmpty(model) ? "PC" : model;
            }
        }

        public static string deviceUniqueIdentifier
        {
            get
            {
                string id = ReadLine("/etc/machine-id");
                if (string.IsNullOrEmpty(id)) id = Environment.MachineName;
                using (SHA1 sha = SHA1.Create())
                {
                    byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(id));
                    StringBuilder sb = new StringBuilder();
                    foreach (byte b in hash) sb.Append(b.ToString("x2"));
                    return sb.ToString();
                }
            }
        }

        private static string ReadLine(string path)
        {
            try
            {
                return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
