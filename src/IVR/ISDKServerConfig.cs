using System.Collections.Generic;
using UnityEngine;
using IVR.MiniJSON;

namespace IVR
{
/// <summary>
/// The store server the SDK posts to in Release, read on first use from a JSON TextAsset under
/// Resources ("serverAddress"). A program or test may point it elsewhere.
/// </summary>
public class ISDKServerConfig
{
    private const string FilePath = "Config files/ISDKServerConfig";
    private static string mServerAddress;

    public static string ServerAddress
    {
        get
        {
            if (mServerAddress == null)
            {
                TextAsset txt = Resources.Load<TextAsset>(FilePath);
                Dictionary<string, object> root = Json.Deserialize(txt.text) as Dictionary<string, object>;
                mServerAddress = root["serverAddress"].ToString();
            }
            return mServerAddress;
        }
        set
        {
            mServerAddress = value;
        }
    }
}
}
