/*
 * Reads the publish type from a JSON text asset in Resources on construction, so each new instance
 * reloads and reparses it.
 */
using LitJson;
using UnityEngine;

 public class SDKConfig
{
    public PublishType publishType;
    public SDKConfig()
    {
        Parser();
    }

    private static string filePath
    {
        get
        {
            return "Config files/MelneRoPluginConfig";
        }
    }

    public static string GetPath()
    {
        return  filePath;
    }

    void Parser()
    {
        TextAsset txt = Resources.Load<TextAsset>(filePath);
        JsonData root = JsonMapper.ToObject(txt.text);

        // "publishType" must be a JSON integer; it is cast to PublishType.
        this.publishType = (PublishType)(int)root["publishType"];
    }
}
