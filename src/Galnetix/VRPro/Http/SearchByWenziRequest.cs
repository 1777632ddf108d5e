using System;
using System.Text;

namespace Galnetix.VRPro.Http
{
    /// <summary>
    /// A search by text (words of the titles), from the backend's /search/byText, one page of
    /// results at a time.
    /// </summary>
    public class SearchByWenziRequest : _IHttpRequest
    {
        public SearchByWenziRequest(string keyword, int page, int pageSize)
        {
            builder = new StringBuilder(Constants.GetBelteTecDomain() + "/search/byText");
            addParam("keyword", Uri.EscapeDataString(keyword));
            addParam("pn", page.ToString());
            addParam("pl", pageSize.ToString());
            addParam("guid", HttpAPIManager.GetGuid());
            addParam("platform", HttpAPIManager.GetPlatform());
            addParam("clientverion", HttpAPIManager.GetClientVersion());
        }
    }
}
