/*
 * Builds the GET URL for a ups get.json request for one video id, with a ckey produced by the
 * native SignDLLMediator library. The vid constructor chains to the parameterless one, which seeds
 * the shared builder with the endpoint. It then fills in client IP, timestamp, MAC and fixed
 * defaults, and asks MediSignal for the ckey. getUrl loads every field into the base class's
 * parameter dictionary, where null or empty values are dropped, and the base getUrl appends the
 * query string.
 */
using UnityEngine;
using Galnetix.common.util;
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Galnetix.VRPro.Http
{
	public class UpsRequest :_IHttpRequest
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


		public bool subDll = false;		// ////加密DLL

		[DllImport("libeay32MD", EntryPoint = "libeay32MD1")]
		private static extern int libeay32MD1(int a, int b);

		[DllImport("RequestSignature", EntryPoint = "_signRequest")]
		private static extern int _signRequest(int a, int b); 
		
		/// <summary>
		/// Chaining to this() runs first, so builder already holds the endpoint before any field is
		/// set here.
		/// </summary>
		public UpsRequest(string _vid):this()
		{
			// vid, ccode, client_ip, client_ts and utid must all be set before the MediSignal call
			// below, which receives each of them, plus icoPath, as an unmanaged BSTR pointer.
			this.vid = _vid;
			this.client_ip = UtilCommon.GetIpAddress ();
			this.client_ts = CommonUtils.currentUnixTime();
			this.utid = "YOUR_UTID"; //暂时先硬编码
			this.ccode = "YOUR_CCODE";
			this.network = "WIFI";
			this.point = "1";
			this.audiolang = "1";
			this.media_type = "standard";
			this.mac = UtilCommon.GetMacAddress ();

			///////////////使用解签名dll
			ckey = MediSignal(Marshal.StringToBSTR(vid), Marshal.StringToBSTR(ccode), Marshal.StringToBSTR(client_ip), Marshal.StringToBSTR(client_ts), Marshal.StringToBSTR(utid), icoPath);
			if (subDll == true)
			{
				libeay32MD1(1, 2);
				_signRequest(1, 2);
			}


		}

		[DllImport("SignDLLMediator", EntryPoint="MediSignalTest", SetLastError=true, CharSet=System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling=false, 
CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		private static extern string MediSignalTest( IntPtr path);

		/// <summary>
		/// Takes every argument as a BSTR pointer and marshals the returned BSTR back into a
		/// managed string, which becomes ckey.
		/// </summary>
		[DllImport("SignDLLMediator", EntryPoint="MediSignal", SetLastError=true, CharSet=System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling=false, 
CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		private static extern string MediSignal(IntPtr vid,IntPtr ccode,IntPtr ip, IntPtr ts,IntPtr utid, IntPtr url);

		/// <summary>
		/// Being static, this BSTR for the streaming-assets path is built once, when the type is
		/// first used, and is shared by every request.
		/// </summary>
		static private IntPtr icoPath = System.Runtime.InteropServices.Marshal.StringToBSTR(Application.streamingAssetsPath + "/Ixvonex.ico");


		public UpsRequest()
		{
			builder = new StringBuilder ("https://ups.streaming.example/ups/get.json");
		}


		/// <summary>
		/// addParam replaces any earlier entry with the same name and skips null or empty values,
		/// so fields never set, such as showid or password, are left out of the URL.
		/// </summary>
		public override string getUrl()
		{
			addParam("ckey",ckey);
			addParam("client_ip",client_ip);
			addParam("client_ts",client_ts);
			addParam("utid",utid);
			addParam("vid",vid);
			addParam("ccode",ccode);
			addParam("showid",showid);
			addParam("show_videoseq",show_videoseq);
			addParam("playlist_id",playlist_id);
			addParam("playlist_videoseq",playlist_videoseq);
			addParam("h265",h265);
			addParam("point",point);
			addParam("language",language);
			addParam("audiolang",audiolang);
			addParam("media_type",media_type);
			addParam("password",password);
			addParam("client_id",client_id);
			if (!string.IsNullOrEmpty (yktk)) {

				addParam ("yktk", yktk);
			}



			// Tokens are read when the URL is built, not at construction, so a request created
			// before the tokens exist still picks them up later.
			stoken = HttpAPIManager.GetStoken ();
			ptoken = HttpAPIManager.GetPtoken ();

			if (!string.IsNullOrEmpty (stoken)) {
				addParam ("stoken", stoken);
			}
			if (!string.IsNullOrEmpty (ptoken)) { 
				addParam ("ptoken", ptoken);
			}
			addParam ("mac", mac);
			addParam ("network", network);
			addParam ("brand", brand);
			addParam ("os_ver", os_ver);
			addParam ("app_ver", app_ver);
		
				
			// These calls replace the entries added just above with a fresh read of the same
			// getters; an empty token leaves that name absent.
			addParam("stoken",HttpAPIManager.GetStoken());
			addParam("ptoken",HttpAPIManager.GetPtoken());
			// The base call appends the query to builder, so a second getUrl call on the same
			// instance appends another query after the first.
			string url = base.getUrl ();

			Debug.Log ("ups url: " + url);
			return url;
		}


    }
}
