// Stand-in for the app's backend: the DES encoding of the backend protocol, the same one the app's
// CommonUtils.DesEncrypt/DesDecrypt use (DES-CBC, PKCS7, base64; key and IV the first 8 bytes of the
// MD5 of the key text the app passes).
using System;
using System.Security.Cryptography;
using System.Text;

namespace Backend
{
    public static class DesCodec
    {
        public static string Encrypt(string text, string key)
        {
            using (DES des = Create(key))
            using (ICryptoTransform t = des.CreateEncryptor())
            {
                byte[] input = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(t.TransformFinalBlock(input, 0, input.Length));
            }
        }

        public static string Decrypt(string text, string key)
        {
            using (DES des = Create(key))
            using (ICryptoTransform t = des.CreateDecryptor())
            {
                byte[] input = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(t.TransformFinalBlock(input, 0, input.Length));
            }
        }

        private static DES Create(string key)
        {
            byte[] k = new byte[8];
            Array.Copy(MD5.HashData(Encoding.UTF8.GetBytes(key ?? string.Empty)), k, 8);
            DES des = DES.Create();
            des.Mode = CipherMode.CBC;
            des.Padding = PaddingMode.PKCS7;
            des.Key = k;
            des.IV = k;
            return des;
        }

        public static string Md5Hex(string text)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
        }
    }
}
