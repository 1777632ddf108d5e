/*
 * Finds video files on the device through an Android Java class and turns the JSON it returns into
 * content items. It also maps each item's rotate, dimension and transcoding codes to a display
 * format. getLocalVideos starts the native scan and a coroutine that polls it. When the scan
 * finishes, ParseLocalVideoInfo rebuilds the shared LocalContents list, and the caller's callback
 * receives that list plus a success flag. The format helpers don't depend on the scan and only
 * compare integer codes; NeedRecenter also reads the transcoding code last stored through
 * LastTranscoding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using LorsaNex;

public class GalnetixLocalVideosManager
{
    public enum FormatType
	{
		PANEL = 0,
		PANEL_3D_UD = 1,
		PANEL_3D_LR = 2,
		PARAMA = 3,
		PARAMA_3D_UD = 4,
		PARAMA_3D_LR = 5,
		PARAMA_180 = 6,
		PARAMA_180_3D_UD = 7,
		PARAMA_180_3D_LR = 8,
	};
	
	/// <summary>
	/// Can only be written, through LastTranscoding, and only NeedRecenter reads it, so it stays 0
	/// until a caller sets it.
	/// </summary>
	int _lastTranscoding = 0;

	public int LastTranscoding {
    	set{
    		_lastTranscoding=value;
    	}
    }

	public Action<IList<ContentItemVO>> ScanResult;
	/// <summary>
	/// Reused across scans: each successful parse clears and refills this one list, and callbacks
	/// receive this same instance rather than a copy.
	/// </summary>
	private IList<ContentItemVO> LocalContents = new List<ContentItemVO>();

	public static GalnetixLocalVideosManager _instance;
	/// <summary>
	/// Created on first access and kept for the rest of the run; there is no lock around the
	/// creation.
	/// </summary>
	public static GalnetixLocalVideosManager Instance
	{
		get{
			if (_instance == null) {
				_instance = new GalnetixLocalVideosManager();
			}
			return _instance;
		}
	}
		
	/// <summary>
	/// The callback runs only if scanLocalVideos reports that a scan started and the scan then
	/// finishes within the poll limit; otherwise it is never invoked. The lambda captures this
	/// parameter, which hides the ScanResult field of the same name.
	/// </summary>
	public void getLocalVideos(Action<IList<ContentItemVO>,bool> ScanResult)
	{
		GalnetixToast.Show("载入中...",2f);
		AndroidJavaClass CallMethod = new AndroidJavaClass("com.galnetix.vr.localvideo.CallMethod");

		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		CallMethod.CallStatic("setContext",currentActivity);
		// Cleared before the scan starts so the poll below cannot see the finish flag left by an
		// earlier scan.
		CallMethod.CallStatic("resetHasFinishScan");

		if(CallMethod.CallStatic<bool>("scanLocalVideos",currentActivity))
		{
			AsyncTask.StartCoroutineEx(WaitForScanVideos(CallMethod,(bool parseSuc)=>{
				if(ScanResult != null)
				{
					ScanResult(LocalContents,parseSuc);
				}
				else
				{
					ScanResult = null;
				}
			}));		
			
		}

	}

	/// <summary>
	/// Polls hasFinishScan once per second, at most 60 times, so it gives up after about a minute
	/// and then ends without calling wait. On success it parses the result, yields one more frame
	/// and then calls wait with the parse outcome.
	/// </summary>
	private IEnumerator WaitForScanVideos(AndroidJavaClass call,Action<bool> wait)
	{
		int times = 0;
		bool finish;
		
		do
		{
			yield return new WaitForSeconds(1f);
			times++;
			finish = call.CallStatic<bool>("hasFinishScan");
		} while(!finish && times<60);

		yield return null;
		if(finish)
		{
			string result = call.CallStatic<string>("getScanResult");
			bool parseSuc = ParseLocalVideoInfo(result);
			yield return null;
			if(wait!=null)
				wait(parseSuc);
		}
	}

	/// <summary>
	/// Returns false for code -1, after a toast about storage permission, and for a null result
	/// list, after a no-videos toast. Otherwise it replaces LocalContents and returns true, even
	/// when the list is empty.
	/// </summary>
	private bool ParseLocalVideoInfo(string result)
	{
		
		HttpResponseWithResult<List<LocalVideoInfo>> infos = JsonMapper.ToObject<HttpResponseWithResult<List<LocalVideoInfo>>>(result);
		if ((infos.code)==-1)
		{
			GalnetixToast.Show("本地播放功能需要获取手机存储权限，请到系统设置中进行修改。",2f);
			return false;
		}

		if (infos.result!=null)
		{
		if (LocalContents==null) 
			LocalContents = new List<ContentItemVO> ();
		LocalContents.Clear ();
		ContentItemVO vo;
		foreach(LocalVideoInfo info in infos.result)
		{
			vo = new ContentItemVO();
			vo.data = new ContentData();

			// The id is an MD5 of the file path, so the same path yields the same id on every
			// scan.
			vo.data.id = CommonUtils.MD5Encrypt(info.videoPath);
			
			LocalVideoPlayParameter localVideoPlayParameter = new LocalVideoPlayParameter ();
			// Per-video playback settings are saved in PlayerPrefs under the video name, so two
			// videos with the same name share settings. Without a saved entry the defaults rotate
			// 0, dimension 1 and transcoding 3 apply, which GetFormatType maps to PANEL.
			string prevLocalVideoPlayParameterString = PlayerPrefs.GetString (info.videoName);
			if (!string.IsNullOrEmpty (prevLocalVideoPlayParameterString)) {
				localVideoPlayParameter = JsonMapper.ToObject<LocalVideoPlayParameter> (prevLocalVideoPlayParameterString);
			} else {
				localVideoPlayParameter.rotateType = 0;
				localVideoPlayParameter.dimensionType = 1;
				localVideoPlayParameter.transcodingType = 3;
			}
			
			vo.data.rotateType = localVideoPlayParameter.rotateType;
			vo.data.dimensionType = localVideoPlayParameter.dimensionType;
			vo.data.transcodingType = localVideoPlayParameter.transcodingType;

			vo.data.width=info.videoWidth;
			vo.data.height=info.videoHeight;
			// The compound division also writes back into info, so the localVideoInfo attached
			// below carries the divided value too; for example 90500 becomes 90.5.
			vo.data.duration=(info.videoDuration/=1000d);
			vo.data.name = info.videoName;
			vo.data.thumb = info.videoThumbnail;

			vo.data.localVideoInfo = new LocalVideoInfo();
			vo.data.localVideoInfo = info;

			LocalContents.Add(vo);
		}
		
		return true;
		}
		else
		{
			GalnetixToast.Show("没有视频",2.0f);
			return false;
		}
	}
	
	/// <summary>
	/// Values outside the nine enum members get an empty label.
	/// </summary>
	public string GetNameByFormatType(FormatType type)
	{
		switch(type)
		{
        case FormatType.PANEL:
                return "平面 2D";
		
        case FormatType.PANEL_3D_LR:
                return "平面左右 3D";
		
        case FormatType.PANEL_3D_UD:
                return "平面上下 3D";
		
        case FormatType.PARAMA:
                return "360° 2D";

		case FormatType.PARAMA_3D_LR:
			return "360°左右 3D";
		
		case FormatType.PARAMA_3D_UD:
			return "360°上下 3D";
		
		case FormatType.PARAMA_180:
                return "180° 2D";
		
		case FormatType.PARAMA_180_3D_LR:
			return "180°左右 3D";
		
		case FormatType.PARAMA_180_3D_UD:
			return "180°上下 3D";
		
		default:
			return String.Empty ;
		
		}			
	}

	/// <summary>
	/// True only when transcoding is 3 or 2 and differs from the stored last code. For example,
	/// last 1 and now 3 gives true, and last 3 and now 3 gives false. Any other code, such as 1,
	/// always gives false.
	/// </summary>
	public bool NeedRecenter(int transcoding)
	{
		if (transcoding==3)
		{
			if(_lastTranscoding!=transcoding)
			{
				return true;
			}
		}
		else if(transcoding==2)
		{
			if(_lastTranscoding!=transcoding)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Only the nine exact combinations below are recognised; any other mix, such as rotate 1,
	/// falls back to PANEL. Example: rotate 2, dimension 3, transcoding 2 gives PARAMA_180_3D_LR.
	/// </summary>
	public FormatType GetFormatType(int rotate,int dimension,int transcoding)
	{
        if (rotate == 0 && dimension == 1 && transcoding == 3)
		{
			return FormatType.PANEL;

		}else if(rotate == 0 && dimension == 2 && transcoding == 3)
		{
			return FormatType.PANEL_3D_UD;

		}else if(rotate == 0 && dimension == 3 && transcoding == 3)
		{
			return FormatType.PANEL_3D_LR;

		}else if(rotate == 0 && dimension == 1 && transcoding == 1)
		{
			return FormatType.PARAMA;

		}else if(rotate == 0 && dimension == 2 && transcoding == 1)
		{
			return FormatType.PARAMA_3D_UD;

		}else if(rotate == 0 && dimension == 3 && transcoding == 1)
		{
			return FormatType.PARAMA_3D_LR;

		}else if(rotate == 2 && dimension == 1 && transcoding == 2)
		{
			return FormatType.PARAMA_180;

		}else if(rotate == 2 && dimension == 2 && transcoding == 2)
		{
			return FormatType.PARAMA_180_3D_UD;
	
		}else if(rotate == 2 && dimension == 3 && transcoding == 2)
		{
			return FormatType.PARAMA_180_3D_LR;
		}

		return FormatType.PANEL;
	}

    /// <summary>
    /// True for the three PANEL formats, meaning rotate 0, transcoding 3 and dimension 1 to 3. It
    /// is also true for any unrecognised combination, because GetFormatType falls back to PANEL.
    /// </summary>
    public bool isLocalMovie(int rotate, int dimension, int transcoding)
    {
        FormatType type = GetFormatType(rotate, dimension, transcoding);
        if (type == FormatType.PANEL || type == FormatType.PANEL_3D_UD || type == FormatType.PANEL_3D_LR)
        {
            return true;
        }

        return false;
    }
}
