using LitJson;
using UnityEngine;

/// <summary>
/// The backend's address, read once from the settings TextAsset "BackendSettings"
/// (Resources/BackendSettings.json: {"domain": "http://127.0.0.1:8650"}), and the
/// offset between the backend's clock and the device's.
/// </summary>
public static class Constants
{
    private static string domain;

    public static int diffTime { get; set; }

    public static string GetBelteTecDomain()
    {
        if (domain == null)
        {
            TextAsset settings = Resources.Load<TextAsset>("BackendSettings");
            domain = ((string)JsonMapper.ToObject(settings.text)["domain"]).TrimEnd('/');
        }
        return domain;
    }

    /// <summary>
    /// Points the app at another backend (a test's own one); null reads the settings again.
    /// </summary>
    public static void SetBelteTecDomain(string url)
    {
        domain = url == null ? null : url.TrimEnd('/');
    }
}
