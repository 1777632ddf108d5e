/*
 * Holds the SDK's session and catalog state: the user profile, credentials, cookie, login flag and
 * a cache of app items keyed by app ID. Reuse resets all of it, and GetAppInfoByID creates cache
 * entries on demand so that response handlers can fill them in place.
 */
using UnityEngine;
using System.Collections.Generic;

namespace IVR
{
	public class ISDKUserInfo
	{
		public string Mobile;
		public string Email;
		public string Name;
		public string UserID;
		public string Photo;
		public string BigPhoto;
		public string Address;
		public string AlipayUserID;

		public void Reuse(){
			
			Mobile = "none";
			Email = "none";
			Name = "none";
			UserID = "none";
			Photo = "none";
			BigPhoto = "none";
			Address = "none";
			AlipayUserID = "none";
		}
	}
	
	public class ISDKProperty
	{
		
		public string ColumnID{
			get; 
			set;
		}
		
		private bool mLogin;
		//当前用户是否处于登录状态
		public bool IsLogin {
			// The user counts as logged in only when the flag is set and a cookie exists; setting
			// true while a cookie exists also pushes this object to the Android helper.
			get{
				return mLogin && !string.IsNullOrEmpty(Cookie);
			}
			set{
				if (!value){
					mLogin = value;
					return;
				}
				
				mLogin = value;
				if (string.IsNullOrEmpty(Cookie)){
					return;
				}
				
				ISDKAndroidHelper.ISDK_UpdateCookie(this);
			}
		}
		
		public ISDKUserInfo UserInfo = new ISDKUserInfo();
		
		private Dictionary<string,ISDKAppItem> mOnlineApps = new Dictionary<string, ISDKAppItem>();
		
		public ISDKProperty(){
			Reuse();
		}
		
		public void Reuse(){
			ColumnID = string.Empty;
			
			IsLogin = false;
			Username = string.Empty;
			Password = string.Empty;
			
			Cookie = string.Empty;
			
			UserInfo.Reuse();
			mOnlineApps.Clear();
		}
		
		/// <summary>
		/// An unseen ID gets a new entry that is cached, so later lookups with that ID return the
		/// same object.
		/// </summary>
		public ISDKAppItem GetAppInfoByID(string appID){
			if (mOnlineApps.ContainsKey(appID)){
				return mOnlineApps[appID];
			}else{
				ISDKAppItem item = new ISDKAppItem();
				item.AppID = appID;
				mOnlineApps.Add(appID,item);
				return item;
			}
		}
		public List<ISDKAppItem> OnlineAppList{
			get{
				// Builds a new list on each call, so callers can change the list without touching
				// the cache.
				List<ISDKAppItem> onlineAppList = new List<ISDKAppItem>();
		
				foreach(ISDKAppItem item in  mOnlineApps.Values){
	                  onlineAppList.Add(item);
	            }
				
				return onlineAppList;
			} 
		}

		public string Cookie{
			get;
			set;
		}
		
		public string Username{
			get;
			set;
		}
		
		public string Password{
			get;
			set;
		}
		
		public string DownloadUri{
			get;
			set;
		}
		
		public enum ResultCode{
			SUCCESS = 200, INVALID_LOGIN = 400,WRONG_PW=403,NO_USER=404,
		}
	}
}
