/*
 * Sends video-playback analytics events to Umeng, and most of them also go out under a
 * playback-type label taken from the current item. A lazily created singleton holds the per-play
 * state. ReportVideoPlayLoadEvent records the load start time and a seek flag, and
 * ReportVideoPlayLoadingTime reads and clears them once. ReportVideoPlaySuccess clears a flag so
 * that the next ReportVideoPlayBufferStart also sends the per-play buffer event, once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Umeng;

public class DataReportAdapter
{
	private static DataReportAdapter _instance = null;
	public static DataReportAdapter Instance
	{
		get
		{
			if (_instance == null)
			{
				// Created on the first read of Instance, and that same object is returned
				// afterwards.
				_instance = new DataReportAdapter();
			}
			return _instance;
		}
	}
	protected DataReportAdapter()
	{}

	/// <summary>
	/// Unix time in milliseconds of the last load event; 0 means there is no pending load-time
	/// measurement.
	/// </summary>
	private long loadTime;
	private bool hasSeekPos;
	// mark whether has reported bufferstart by vv
	private bool TagHasReportedBufferStartByVV = true;

	/*获得当前播放源类型*/
	private string GetCurrentVideoType()
	{
		// The flags are tested in the order local, live, movie, video, and the first true one
		// decides; if none is set the result stays unknown.
		ContentItemVO curPlayItem = LorsaNex.LorsaNexManager.CurrentPlayVideo;
		string type = "unknown";
		// 获取当前播放的视频类型 直播或者点播
		if (curPlayItem == null)
		{
			Debug.Log("比较奇怪，这时不应该为null");
			return type;
		}

		if (curPlayItem.isLocalVideo)
		{ // 本地视频
			type = "local";
		}
		else if (curPlayItem.isLive)
		{ // 直播
			// A not-ready live item counts as trailer only when the trailer-scene flag is set;
			// otherwise it falls to the status checks, and any status other than 1 or 3 gives
			// unknown.
			if (curPlayItem.liveStatus == ContentItemVO.LIVE_NOT_READY && LorsaNex.LorsaNexManager.PLAY_LIVE_TRAILER_SCENE)
			{
				type = "trailer";
			}
			else if (curPlayItem.liveStatus == 1)
			{// 直播中
				type = "liveplaying";
			}
			else if (curPlayItem.liveStatus == 3)
			{// 回看
				type = "liveplayback";
			}
			else
			{
                type = "unknown";
			}
		}
		else if (curPlayItem.isMovieOrMovieLibrarySeries)
		{ // 电影
			type = "movie";
		}
		else if (curPlayItem.isVideo)
		{ // 单视频
			type = "video360";
		}

		return type;
	}

	#region donet埋点
	public void ReportVideoPlayLoadEvent(bool hasSeekPos)
	{
		this.hasSeekPos = hasSeekPos;
		// Kept for ReportVideoPlayLoadingTime, which subtracts it from the time of its own call.
		loadTime = CommonUtils.currentUnixTimeMillisecondsNumber();

		// 用户开始加载视频(并未真正开始播放)，参与用户总数(按终端的UDID)（包含video360、movie和playlist），此值越小说明用户离开率越低
		string key1 = "load";
		Umeng.Analytics.Event("koovrVideoPlayerLeaveRate", key1);

		// 用户开始加载视频(并未真正开始播放)，参与用户总数(按终端的UDID)（包含video360、movie和playlist），此值越小说明用户离开率越低
		Dictionary<string, string> dict = new Dictionary<string, string>();
		// The single entry maps the type label to the event key, for example movie to load.
		dict.Add(GetCurrentVideoType(), key1);
		Umeng.Analytics.Event("koovrVideoPlayerLeaveRateByType", dict);
	}

	// 播放缓冲统计
	public void ReportVideoPlayBufferStart()
	{
		Umeng.Analytics.Event("koovrVideoBufferStart", "bufferstart");

		// report once per vv
		if (!this.TagHasReportedBufferStartByVV)
		{ // 避免重复上报
			// Sent at most once between two success reports, because the flag is set right after.
			Umeng.Analytics.Event("koovrVideoBufferStartByVV", "bufferstart");
			this.TagHasReportedBufferStartByVV = true;
		}

		// 埋点- 播发缓冲区 按类型分类
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add(GetCurrentVideoType(), "bufferstart");
		Umeng.Analytics.Event("koovrVideoBufferStartByType", dict);
	}
	/*播放成功埋点*/
	public void ReportVideoPlaySuccess()
	{
		// Arms the per-play buffer event for this play; the flag starts true, so nothing is sent
		// by buffer starts before the first success.
		this.TagHasReportedBufferStartByVV = false;

		// 播放视频总数，播出成功的计一次，用于计算成功率
		string key1 = "success";
		Umeng.Analytics.Event("koovrVideoPlayer", key1);

		// 埋点- 播发器 按类型分类
		Dictionary<string, string> dict1 = new Dictionary<string, string>();
		dict1.Add(GetCurrentVideoType(), key1);
		Umeng.Analytics.Event("koovrVideoPlayerByType", dict1);

		// 用户离开率
		// 视频播放成功，参与用户总数(按终端的UDID)（包含video360、movie和playlist），此值越小说明用户离开率越低
		Umeng.Analytics.Event("koovrVideoPlayerLeaveRate", key1);

		// 视频播放成功，参与用户总数(按终端的UDID)（包含video360、movie和playlist），此值越小说明用户离开率越低
		Dictionary<string, string> dict2 = new Dictionary<string, string>();
		dict2.Add(GetCurrentVideoType(), key1);
		Umeng.Analytics.Event("koovrVideoPlayerLeaveRateByType", dict2);

		// 扩展指标- vv播放缓冲次数
		Umeng.Analytics.Event("koovrVideoBufferStartByVV", "success");
	}
	/*该方法暂时是上面【播放视频总数，播出成功的计一次，用于计算成功率】方法的错误监控*/
	public void ReportVideoPlayErrorBeforePlay(string error)
	{
		// An error of timeout gives the key error|timeout.
		string key = "error|" + error;

		// 播放视频总数，播出失败的计一次，用于计算成功率
		Umeng.Analytics.Event("koovrVideoPlayer", key);

		// 埋点- 播发器 按类型分类
		Dictionary<string, string> dict1 = new Dictionary<string, string>();
		dict1.Add(GetCurrentVideoType(), key);
		Umeng.Analytics.Event("koovrVideoPlayerByType", dict1);

		// 播放失败，参与用户总数(按终端的UDID)（包含video360、movie和playlist），此值越小说明用户离开率越低
		Umeng.Analytics.Event("koovrVideoPlayerLeaveRate", key);

		// 播放失败，参与用户总数(按终端的UDID)（包含video360、movie和playlist），此值越小说明用户离开率越低
		Dictionary<string, string> dict2 = new Dictionary<string, string>();
		dict2.Add(GetCurrentVideoType(), key);
		Umeng.Analytics.Event("koovrVideoPlayerLeaveRateByType", dict2);
	}
	/*播放视频报错方法,比较完善的错误类型监控*/
	public void ReportVideoPlayErrorDuringPlay(string error)
	{
		// 播发网络错误
		try
		{
			string key = "error|" + error;
			// Only the player-count events are sent here, not leave-rate, and any exception is
			// logged instead of thrown.
			Umeng.Analytics.Event("koovrVideoPlayer", key);

			// 埋点- 播发器 按类型分类
			Dictionary<string, string> dict1 = new Dictionary<string, string>();
			dict1.Add(GetCurrentVideoType(), key);
			Umeng.Analytics.Event("koovrVideoPlayerByType", dict1);
		}
		catch (Exception e)
		{
			Debug.LogError(e.Message);
		}
	}
	/*加载时间上报*/
	public void ReportVideoPlayLoadingTime()
	{
		// Zero means no load event has happened since the last report, so there is nothing to
		// measure.
		if (loadTime == 0)
		{
			Debug.LogError("DataReportAdapter.ReportVideoPlayLoadingTime loadtime 0");
			return;
		}
		// Load at 1000 and now at 3500 gives 2500 ms; Convert.ToInt32 throws OverflowException if
		// the difference exceeds the int range.
		int costTime = Convert.ToInt32(CommonUtils.currentUnixTimeMillisecondsNumber() - loadTime);
		// Cleared so a second call without a new load event is rejected by the check above.
		loadTime = 0;

		Dictionary<string, string> dict = new Dictionary<string, string>();
		// 不设key
		dict.Add("koovrVideoLoadtime", string.Empty);
		// The duration is passed as the event's numeric value, and the map only names the event.
		Umeng.Analytics.Event("koovrVideoLoadtime", dict, costTime);

		// For example, a movie gives koovrVideoLoadtimeBy_movie.
		string eve = "koovrVideoLoadtimeBy_" + GetCurrentVideoType();
		Dictionary<string, string> dict2 = new Dictionary<string, string>();
		// 不设key
		dict2.Add(eve, string.Empty);
		Umeng.Analytics.Event(eve, dict2, costTime);

		// Only for loads that started at a seek position; the flag is cleared so the event is sent
		// once per load.
		if (hasSeekPos)
		{
			Dictionary<string, string> dict1 = new Dictionary<string, string>();
			// 不设key
			dict1.Add("koovrVideoLoadtimeBySeek", string.Empty);
			Umeng.Analytics.Event("koovrVideoLoadtimeBySeek", dict1, costTime);
			hasSeekPos = false;
		}
	}
	#endregion

}
