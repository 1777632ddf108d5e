using System;
using System.Text;

namespace Galnetix.VRPro.Http
{
    /// <summary>
    /// A search by pinyin (or other Latin letters), from the backend's /search/byPinyin, one page of
    /// results at a time.
    /// </summary>
    public class SearchByPinyinRequest : _IHttpRequest
    {
        public SearchByPinyinRequest(string keyword, int page, int pageSize)
        {
            builder = new StringBuilder(Constants.GetBelteTecDomain() + "/search/byPinyin");
            addParam("keyword", Uri.EscapeDataString(keyword));
            addParam("pn", page.ToString());
            addParam("pl", pageSize.ToString());
            addParam("guid", HttpAPIManager.GetGuid());
            addParam("platform", HttpAPIManager.GetPlatform());
            addParam("clientverion", HttpAPIManager.GetClientVersion());
        }
    }
}
