/*
 * Builds the same ups get.json URL as the signed request, but derives the ckey in managed code
 * instead of through a native library. The vid constructor chains to the parameterless one for the
 * endpoint, then sets client fields and defaults. getUrl loads those fields into the base class's
 * parameter dictionary, and the base getUrl then writes the query string.
 */
using UnityEngine;
using Galnetix.common.util;
using System.Text;

namespace Galnetix.VRPro.Http
{
    public class UpsRequestWithNoCkey : _IHttpRequest
    {

        private string ckey;
        private string client_ip;
        private string client_ts;
        private string utid;
        private string vid;
        private string ccode;
        private string showid;
        private string show_videoseq;
        private string playlist_id;
        private string playlist_videoseq;
        private string h265;
        private string point;
        private string language;
        private string audiolang;
        private string media_type;
        private string password;
        private string client_id;
        private string yktk;
        private string stoken;
        private string ptoken;
        private string mac;
        private string network;
        private string brand;
        private string os_ver;
        private string app_ver;

        /// <summary>
        /// this() runs first, so builder holds the endpoint before fields are set; client_ts must
        /// be assigned before ckey, which uses it.
        /// </summary>
        public UpsRequestWithNoCkey(string _vid) : this()
        {
            this.vid = _vid;
            this.client_ip = UtilCommon.GetIpAddress();
            this.client_ts = CommonUtils.currentUnixTime();
            this.utid = "YOUR_UTID"; //暂时先硬编码
            this.ccode = "YOUR_CCODE";
            this.network = "WIFI";
            this.point = "1";
            this.audiolang = "1";
            this.media_type = "standard";
            this.mac = UtilCommon.GetMacAddress();
            // The ckey is the MD5Encrypt results for vid, client_ts and ccode joined in that
            // order, so it differs for each construction time.
            ckey = CommonUtils.MD5Encrypt(vid) + CommonUtils.MD5Encrypt(client_ts) + CommonUtils.MD5Encrypt(ccode);
        }

        public UpsRequestWithNoCkey()
        {
            builder = new StringBuilder("https://ups.streaming.example/ups/get.json");
        }


        /// <summary>
        /// Fields that stay null, such as showid, playlist_id, brand and os_ver, are dropped by
        /// addParam and never reach the URL.
        /// </summary>
        public override string getUrl()
        {
            addParam("ckey", ckey);
            addParam("client_ip", client_ip);
            addParam("client_ts", client_ts);
            addParam("utid", utid);
            addParam("vid", vid);
            addParam("ccode", ccode);
            addParam("showid", showid);
            addParam("show_videoseq", show_videoseq);
            addParam("playlist_id", playlist_id);
            addParam("playlist_videoseq", playlist_videoseq);
            addParam("h265", h265);
            addParam("point", point);
            addParam("language", language);
            addParam("audiolang", audiolang);
            addParam("media_type", media_type);
            addParam("password", password);
            addParam("client_id", client_id);
            if (!string.IsNullOrEmpty(yktk))
            {

                addParam("yktk", yktk);
            }



            // Tokens are read fresh from HttpAPIManager each time the URL is built; empty ones are
            // skipped, so the query carries no empty stoken or ptoken.
            stoken = HttpAPIManager.GetStoken();
            ptoken = HttpAPIManager.GetPtoken();

            if (!string.IsNullOrEmpty(stoken))
            {
                addParam("stoken", stoken);
            }
            if (!string.IsNullOrEmpty(ptoken))
            {
                addParam("ptoken", ptoken);
            }
            addParam("mac", mac);
            addParam("network", network);
            addParam("brand", brand);
            addParam("os_ver", os_ver);
            addParam("app_ver", app_ver);

            // Appends the query to builder; calling getUrl again on the same instance appends it a
            // second time.
            string url = base.getUrl();

            Debug.Log("ups url: " + url);
            return url;
        }
    }
}
