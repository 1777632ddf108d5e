/*
 * Turns a server response into SDK state. RespondHandler is a coroutine: it parses the JSON body
 * on a worker thread, checks the numeric "code" field, stores any cookie, runs the handler for the
 * message type and then fires the callback with the result code. The handlers copy fields into the
 * shared ISDKProperty through the Get helpers, which read m_RespondData; some handlers point it at
 * a nested object first. The property, parse input, result and parse flag are static, so all
 * instances share them.
 */
using UnityEngine;
using System.Collections;
using System.Threading;
using System;
using System.Collections.Generic;
using IVR.MiniJSON;

namespace IVR
{
	public class ISDKHandler
	{
		/// <summary>
		/// Local codes passed to the callback in place of a server code: 500 for a missing or
		/// unparsable response, 501 when the poster times out.
		/// </summary>
		public static readonly int SERVER_INTERNAL_ERROR_CODE = 500;
		public static readonly int SERVER_TIMEOUT = 501;
		protected static ISDKProperty m_Property;
		protected Dictionary<string,object> m_RespondData;
		protected int m_ResultCode;
		/// <summary>
		/// bParse, input and result carry data to and from the parse thread: the coroutine sets
		/// input and bParse, and the thread writes result and then clears bParse.
		/// </summary>
		private static bool bParse = false;
		private static string input = null;
		private static Dictionary<string, object> result;
		
		public ISDKProperty Property {
			set { m_Property = value;}
		}
		
		/// <summary>
		/// Parse the specified data.
		/// </summary>
		private static void Parse(){
			// Runs on the worker thread; result is null when the text is not a JSON object, and
			// RespondHandler treats that as a bad response.
			result = Json.Deserialize(input) as Dictionary<string,object>;
			
			bParse = false;	
			
		}
		
		public IEnumerator RespondHandler(ISDK.PostMsgType eType,string data,Dictionary<string,string> headers){
			// Null data means the request failed; the poster passes null headers with it, and they
			// are not read because this path returns first.
			if (data == null) {
				IVRLog.Warning("No Respond from server!");
				ISDKCallback.DoCallback(eType,SERVER_INTERNAL_ERROR_CODE);
				yield break;
			}
			
			IVRLog.Log ("Get data: " + data);

			bParse = true;
			input = data;
			yield return null;

			Thread th1 = new Thread(Parse);
			th1.Start();

			//wait for json parsing thread complete
			while (bParse){
				yield return null;
			}
			//if Respond Msg can't be pased into dictionary , return
			m_RespondData = result;
			if (m_RespondData == null){
				IVRLog.Warning("Wrong Respond Msg data : " + data);
				ISDKCallback.DoCallback(eType,SERVER_INTERNAL_ERROR_CODE);
				yield break;
			}
			
			//the respond from the server
			m_ResultCode = GetInt("code");
			if (ISDKProperty.ResultCode.SUCCESS != (ISDKProperty.ResultCode)m_ResultCode){
				// A failed verify-login starts a fresh login with the stored credentials before
				// the failure callback fires.
				if (eType == ISDK.PostMsgType.PMT_VERIFY_LOGIN){
					VerifyLoginHandler();
				}
				
				ISDKCallback.DoCallback(eType,m_ResultCode);
				ErrorMsgHandler();
				yield break;
			}
			
			//get cookie
			if (headers.ContainsKey("SET-COOKIE")){
				m_Property.Cookie = headers["SET-COOKIE"];
			}
			
			yield return null;

			switch (eType){
			case ISDK.PostMsgType.PMT_LOGIN:
				LoginHandler();
				break;
			case ISDK.PostMsgType.PMT_REFRESH_APP_LIST:
				// Yielding the nested enumerator runs AppListHandler to the end, one app per
				// frame, before the final callback.
				yield return AppListHandler();
				break;
			case ISDK.PostMsgType.PMT_APP_INFO:
				AppInfoHandler();
				break;
			case ISDK.PostMsgType.PMT_BUY_APP:
				BuyAppHandler();
				break;
			case ISDK.PostMsgType.PMT_APP_DOWNLOAD:
				DownloadAppHandler();
				break;
			case ISDK.PostMsgType.PMT_PAYINFO:
				PayinfoHandler();
				break;
			case ISDK.PostMsgType.PMT_APP_CHECK:
				AppCheckHandler();
				break;
			default:
				break;
			}
			
			yield return null;

			ISDKCallback.DoCallback(eType,m_ResultCode);
		}
		
		protected void PayinfoHandler(){
			// Stores the payment account ID from the response, then hands the whole property to
			// the Android helper.
			m_Property.UserInfo.AlipayUserID = GetString("sign_alipay_user_id");
			
			ISDKAndroidHelper.ISDK_UpdateCookie(m_Property);
		}
		
		protected void DownloadAppHandler(){
			m_Property.DownloadUri = GetString("url");
		}
		
		protected void BuyAppHandler(){
			
		}
		
		protected void AppInfoHandler(){
			// From here on the Get helpers read the nested appinfo object, not the top-level
			// response.
			m_RespondData = GetObject("appinfo") as Dictionary<string, object>;
			
			if (m_RespondData == null){
				IVRLog.Warning("no app info found!");
				return;
			}
			
			ISDKAppItem item = m_Property.GetAppInfoByID(GetString("app_id"));
			
			item.AppName    = GetString("app_name");
			item.LogoURL    = GetString("logo_url");
			item.AppType    = GetInt("app_type");
			item.PublistDate = GetInt("publish_date");
			item.Price      = GetInt("fee");
			item.Ownship    = GetInt("app_owned");
			
			
			item.DeveloperID = GetString("developer_id");
			item.DeveloperName = GetString("developer_name");
			item.Subject    = GetString("subject");
			item.Content    = GetString("content");
			item.Version    = GetString("version");
			
			item.Volumn     = GetString("volumn");
			item.ValidDevx  = GetString("applyDevs");
			
			item.VersionNO  = GetString("version_no");
			item.Package    = GetString("package");
			
			item.HasInappPay = GetInt("has_inapp_pay");
			item.Comfortable = GetInt("comfortable");
			
			// Screenshots are replaced only when the list is present; otherwise the item keeps its
			// previous array.
			List<object> screenshot = GetList("screenshot_urls");
			
			if (screenshot != null){
				item.ScreenShots = new string[screenshot.Count];
				
				for (int i = 0, max = screenshot.Count; i < max; i++){
					item.ScreenShots[i] = screenshot[i].ToString();
				}
			}
		}
		
		protected void AppCheckHandler(){
			string app_id = GetString("app_id");
			ISDKAppItem item = m_Property.GetAppInfoByID(app_id);
			
			if (item != null){
				item.Ownship = GetInt("app_owned");
			}
		}
		
		/// <summary>
		/// Each list entry becomes m_RespondData in turn, so the Get calls read that entry's
		/// fields, and one frame is yielded per app.
		/// </summary>
		protected IEnumerator AppListHandler(){
			List<object> appList = GetList("applist");
			
			if (appList == null){
				IVRLog.Warning("no app list found!");
				yield break;
			}
			
			IVRLog.Log("applist count: " + appList.Count);
			
			for (int i = 0, max = appList.Count; i < max; i++){
				m_RespondData = appList[i] as Dictionary<string, object>;
				
				ISDKAppItem appItem = m_Property.GetAppInfoByID(GetString("app_id"));
				
				appItem.AppName    = GetString("app_name");
				appItem.LogoURL    = GetString("logo_url");
				appItem.EName      = GetString("e_name");
				appItem.AppType    = GetInt("app_type");
				appItem.PublistDate = GetInt("publish_date");
				appItem.DownloadCount = GetInt("download_count");
				appItem.Price      = GetInt("fee");
				appItem.Ownship    = GetInt("app_owned");
				appItem.Version    = GetString("version");
				appItem.VersionNO  = GetString("version_no");
				appItem.Package    = GetString("package");
				appItem.Weight     = GetInt("weight");
				
				
				yield return null;
			}
		}
		
		protected void LoginHandler(){
			m_Property.UserInfo.Mobile = GetString("mobile");
			m_Property.UserInfo.Email  = GetString("email");
			m_Property.UserInfo.Name   = GetString("name");
			m_Property.UserInfo.UserID = GetString("user_id");
			m_Property.UserInfo.Photo  = GetString("photo");
			m_Property.UserInfo.BigPhoto = GetString("photo_big");
			
			
			// Only the first address is kept; an entry that is not a string gives null.
			List<object> addrs = GetList("user_addr");
			
			if (addrs != null && addrs.Count > 0){
				m_Property.UserInfo.Address = addrs[0] as string;
			}
			
			// Setting IsLogin to true also pushes the cookie to the Android side when one is set;
			// the pay-info request follows.
			m_Property.IsLogin = true;
			ISDK.Instance.RequestUserPayInfo();
		}
		
		/// <summary>
		/// if you have read SDK, and then open app, your username, password and cookie will be stored in SDK,
		/// and app will call verifyLogin to judge whether your cookie is stable
		/// if not stable, unity will reLogin with username and password
		/// </summary>
		protected void VerifyLoginHandler(){
			// Relogin happens only when a username is stored; IsLogin is cleared first, so the
			// user reads as logged out until the new login response arrives.
			if ((ISDKProperty.ResultCode)m_ResultCode != ISDKProperty.ResultCode.SUCCESS && !string.IsNullOrEmpty(m_Property.Username)){
				m_Property.IsLogin = false;
				ISDK.Instance.DoLogin(m_Property.Username, m_Property.Password);
			}
		}
		
		protected void ErrorMsgHandler(){
			IVRLog.Warning(GetString("msg"));
		}
		
		/// <summary>
		/// Returns null for a missing key and logs it; a null stored value also returns null.
		/// </summary>
		protected string GetString(string key){
			if (m_RespondData.ContainsKey(key)){
				return m_RespondData[key] == null ? null : m_RespondData[key].ToString();
			}
			IVRLog.Warning("The respond data do not have key : " + key);
			return null;
		}
		
		/// <summary>
		/// A missing key or a null value returns -1; text that is neither an int nor a long returns
		/// 0, because the failed int.TryParse has already set result to 0. A long is cast to int,
		/// so in the default unchecked context 4294967297 becomes 1.
		/// </summary>
		protected int GetInt(string key){
			int result = -1;
			
			if (m_RespondData.ContainsKey(key)){
				if (m_RespondData[key] != null && !int.TryParse(m_RespondData[key].ToString(), out result)){
					IVRLog.Warning("Key [" + key + "] is not an Integer! Try long type!");
					long longResult ;
					if (long.TryParse(m_RespondData[key].ToString(), out longResult)){
						Debug.LogWarning("Turn long number [" + longResult + "] to int number!");
						result = (int)longResult;
					}
				}
			}else{
				IVRLog.Warning("The respond data do not have key : " + key);
			}
			
			
			return result;
		}
		
		/// <summary>
		/// Returns null when the key is missing or the value is not a JSON array.
		/// </summary>
		protected List<object> GetList(string key){
			List<object> result = null;
			
			if (m_RespondData.ContainsKey(key)){
				result = m_RespondData[key] as List<object>;
			}
			
			return result;
		}
		
		protected object GetObject(string key){
			object result = null;
			
			if (m_RespondData.ContainsKey(key)){
				result = m_RespondData[key];
			}
			
			return result;
		}
	}

	
}
