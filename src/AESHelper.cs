using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES (ECB, PKCS7) decoding of the play-info payload. The key is a placeholder, like the other
/// play-API secrets in HttpAPIManager.
/// </summary>
public static class AESHelper
{
    private const string Key = "YOUR_PLAY_AES_KEY_16";

    /// <summary>
    /// Decodes base64 AES text; returns null when it is not valid for the key.
    /// </summary>
    public static string AESDecrypt(string text)
    {
        try
        {
            using (Aes aes = Aes.Create())
            {
                byte[] key = new byte[16];
                Array.Copy(Encoding.UTF8.GetBytes(Key), key, 16);
                aes.Key = key;
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform t = aes.CreateDecryptor())
                {
                    byte[] input = Convert.FromBase64String(text);
                    return Encoding.UTF8.GetString(t.TransformFinalBlock(input, 0, input.Length));
                }
            }
        }
        catch (Exception)
        {
            return null;
        }
    }
}
