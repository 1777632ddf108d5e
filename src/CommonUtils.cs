using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Shared helpers: Unix time, time and count wording, MD5 and the DES encoding of the backend
/// protocol, PlayerPrefs wrappers and the regex helpers used to read cookies.
/// </summary>
public static class CommonUtils
{
    private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static string currentUnixTime()
    {
        return currentUnixTimeNumber().ToString();
    }

    public static int currentUnixTimeNumber()
    {
        return (int)(DateTime.UtcNow - UnixEpoch).TotalSeconds;
    }

    public static long currentUnixTimeMillisecondsNumber()
    {
        return (long)(DateTime.UtcNow - UnixEpoch).TotalMilliseconds;
    }

    /// <summary>
    /// Lower-case hex MD5 of the UTF-8 text.
    /// </summary>
    public static string MD5Encrypt(string text)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
            StringBuilder sb = new StringBuilder(32);
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Request signature: MD5 of method, path, time and secret joined by '&amp;'.
    /// </summary>
    public static string ComputeMd5(string method, string path, string time, string secret)
    {
        return MD5Encrypt(method + "&" + path + "&" + time + "&" + secret);
    }

    /// <summary>
    /// DES (CBC, PKCS7) of the UTF-8 text, as base64. The 8-byte key and IV are the first 8 bytes
    /// of the MD5 of the key text.
    /// </summary>
    public static string DesEncrypt(string text, string key)
    {
        using (DES des = CreateDes(key))
        using (ICryptoTransform t = des.CreateEncryptor())
        {
            byte[] input = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(t.TransformFinalBlock(input, 0, input.Length));
        }
    }

    /// <summary>
    /// Reverses DesEncrypt; throws on text that is not base64 DES of the same key.
    /// </summary>
    public static string DesDecrypt(string text, string key)
    {
        using (DES des = CreateDes(key))
        using (ICryptoTransform t = des.CreateDecryptor())
        {
            byte[] input = Convert.FromBase64String(text);
            return Encoding.UTF8.GetString(t.TransformFinalBlock(input, 0, input.Length));
        }
    }

    private static DES CreateDes(string key)
    {
        byte[] keyBytes = new byte[8];
        using (MD5 md5 = MD5.Create())
        {
            Array.Copy(md5.ComputeHash(Encoding.UTF8.GetBytes(key ?? string.Empty)), keyBytes, 8);
        }
        DES des = DES.Create();
        des.Mode = CipherMode.CBC;
        des.Padding = PaddingMode.PKCS7;
        des.Key = keyBytes;
        des.IV = keyBytes;
        return des;
    }

    /// <summary>
    /// Seconds as "mm:ss", or "hh:mm:ss" from one hour on.
    /// </summary>
    public static string formatTime(int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        int h = seconds / 3600;
        int m = seconds % 3600 / 60;
        int s = seconds % 60;
        if (h > 0)
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}", h, m, s);
        }
        return string.Format("{0:D2}:{1:D2}", m, s);
    }

    /// <summary>
    /// A count-down in seconds as "hh:mm:ss" (hours may pass 24).
    /// </summary>
    public static string formatToFullTime(long seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
    }

    /// <summary>
    /// A count-down in seconds split into units: "d天h小时m分钟" (leading zero units left out).
    /// </summary>
    public static string formatToSpritTime(long seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        long d = seconds / 86400;
        long h = seconds % 86400 / 3600;
        long m = seconds % 3600 / 60;
        StringBuilder sb = new StringBuilder("距离开始还有");
        if (d > 0)
        {
            sb.Append(d).Append("天");
        }
        if (d > 0 || h > 0)
        {
            sb.Append(h).Append("小时");
        }
        sb.Append(m).Append("分钟");
        return sb.ToString();
    }

    public static string getVideoDuration(double seconds)
    {
        return "时长 " + getVideoDurationWithoutTitle(seconds);
    }

    public static string getVideoDurationWithoutTitle(double seconds)
    {
        return formatTime((int)seconds);
    }

    /// <summary>
    /// Time passed since beginTime ("yyyy-MM-dd HH:mm:ss", or Unix seconds) as "hh:mm:ss".
    /// </summary>
    public static string countLiveDuration(string beginTime)
    {
        DateTime begin;
        if (!TryParseTime(beginTime, out begin))
        {
            return formatToFullTime(0);
        }
        return formatToFullTime((long)(DateTime.Now - begin).TotalSeconds);
    }

    /// <summary>
    /// A publish time ("yyyy-MM-dd HH:mm:ss", or Unix seconds) as how long ago it was.
    /// </summary>
    public static string transformTimeAgo(string published)
    {
        DateTime time;
        if (!TryParseTime(published, out time))
        {
            return string.Empty;
        }
        TimeSpan ago = DateTime.Now - time;
        if (ago.TotalMinutes < 1)
        {
            return "刚刚";
        }
        if (ago.TotalHours < 1)
        {
            return (int)ago.TotalMinutes + "分钟前";
        }
        if (ago.TotalDays < 1)
        {
            return (int)ago.TotalHours + "小时前";
        }
        if (ago.TotalDays < 30)
        {
            return (int)ago.TotalDays + "天前";
        }
        return time.ToString("yyyy-MM-dd");
    }

    private static bool TryParseTime(string text, out DateTime time)
    {
        long unix;
        if (long.TryParse(text, out unix))
        {
            time = UnixEpoch.AddSeconds(unix).ToLocalTime();
            return true;
        }
        return DateTime.TryParse(text, out time);
    }

    /// <summary>
    /// A count as shown on cards: "9999", "1.5万", "2.3亿".
    /// </summary>
    public static string getCountFormat(int count)
    {
        if (count >= 100000000)
        {
            return (count / 100000000d).ToString("0.#") + "亿";
        }
        if (count >= 10000)
        {
            return (count / 10000d).ToString("0.#") + "万";
        }
        return count.ToString();
    }

    /// <summary>
    /// An id for one viewing of a video: MD5 of the video id and the current time in ms.
    /// </summary>
    public static string GenerateVV_ID(string videoID)
    {
        return MD5Encrypt(videoID + currentUnixTimeMillisecondsNumber());
    }

    public static void SetStringPlayerPrefs(string key, string value)
    {
        PlayerPrefs.SetString(key, value ?? string.Empty);
    }

    public static string GetStringPlayerPrefs(string key, string def)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return def;
        }
        return PlayerPrefs.GetString(key, def);
    }

    public static void SetIntPlayerPrefs(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static int GetIntPlayerPrefs(string key, int def)
    {
        return PlayerPrefs.GetInt(key, def);
    }

    public static void DeletePlayerPrefsKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    /// <summary>
    /// Whether the text contains a match of the pattern.
    /// </summary>
    public static bool IsStringMatchRex(string input, string pattern)
    {
        if (string.IsNullOrEmpty(input))
        {
            return false;
        }
        return Regex.IsMatch(input, pattern);
    }

    /// <summary>
    /// The text between the first start and the next end after it (or the text's end).
    /// </summary>
    public static string GetStringRegx(string input, string start, string end)
    {
        if (string.IsNullOrEmpty(input))
        {
            return string.Empty;
        }
        Match match = Regex.Match(input, Regex.Escape(start) + "(.*?)(" + Regex.Escape(end) + "|$)");
        return match.Success ? match.Groups[1].Value : string.Empty;
    }
}
