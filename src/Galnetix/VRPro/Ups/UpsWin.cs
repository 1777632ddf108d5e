/*
 * Resolves a video id into UVideoInfo over plain HTTP by sending UpsRequestWithNoCkey through
 * HttpAPIManager and reading the "data" object of the JSON reply. Both callbacks are kept in
 * fields, so a second request made before the first replies replaces them. Both replies then go to
 * the newest callbacks.
 */
using Galnetix.VRPro.Http;
using LitJson;

namespace Galnetix.VRPro.Ups
{
    public class UpsWin
    {
        public const string APPKEY = "YOUR_UPS_APPKEY";
        public const string HOST = "https://ups.video.example";
        public const string CCODE = "YOUR_UPS_CCODE";
        private UpsRequestWithNoCkey req;
        private UpsCallback upsCallback;
        private UpsErrorCallback upsErrorCallback;

        public UpsWin()
        {
        }

        public void RequestGalnetixUrl(string vid, UpsCallback callback, UpsErrorCallback errorCallback)
        {
            req = new UpsRequestWithNoCkey(vid);
            upsCallback = callback;
            upsErrorCallback = errorCallback;
            HttpAPIManager.Instance.sendRequest(req, handleSuccess, handleError);
        }

        private void handleSuccess(string result)
        {
            try
            {
                // With no success callback the reply is dropped before parsing, and no error
                // callback is made either.
                if(upsCallback == null)
                {
                    return;
                }
                var json = JsonMapper.ToObject(result);
                var dataContent = json["data"];
                // A "data" object containing an "error" key counts as failure, and the whole raw
                // reply is passed on as the error message.
                if (dataContent.Keys.Contains("error"))
                {
                    handleError(result);
                    return;
                }
                UVideoInfo resultObj = new UVideoInfo(dataContent);
                upsCallback(resultObj);
            }
            catch (JsonException)
            {
                UnityEngine.Debug.LogError("RequestGalnetixUrlCoroutine json parse error");
                handleError("json parse error");
            }
        }

        private void handleError(string result)
        {
            upsErrorCallback(result);
        }
    }
}
