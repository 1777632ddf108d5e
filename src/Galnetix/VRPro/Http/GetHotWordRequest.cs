/*
 * Builds the backend's hot-search-words address in the base class's builder, then adds the device
 * guid, platform and client version through addParam.
 */
using System.Text;

namespace Galnetix.VRPro.Http
{
    /// <summary>
    /// The hot search words, from the backend's /search/hotWords.
    /// </summary>
    public class GetHotWordRequest : _IHttpRequest
    {
        public GetHotWordRequest()
        {
            builder = new StringBuilder(Constants.GetBelteTecDomain() + "/search/hotWords");
            addParam("guid", HttpAPIManager.GetGuid());
            addParam("platform", HttpAPIManager.GetPlatform());
            // The key is spelled the same way in both search requests.
            addParam("clientverion", HttpAPIManager.GetClientVersion());
        }
    }
}
