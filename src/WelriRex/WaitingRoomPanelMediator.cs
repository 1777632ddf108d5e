/*
 * Mediates between the live-house waiting room panel and the PureMVC notifications. The
 * constructor turns the view's back action into the OnPageBack callback and its play and pause
 * buttons into movie controller calls with reports. HandleNotification updates the shared
 * liveHouseContent from start and update notes, and updateLiveHouseInfo then acts on its status.
 * That method either starts a countdown, starts the first stream, or stops the live.
 * reportPlaytimeStart marks when playing began, and OnBack reports the elapsed time when the user
 * leaves.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using LorsaNex;
using UnityEngine;

namespace WelriRex
{
	public class WaitingRoomPanelMediator : Mediator,IMediator
	{
		public new const string NAME = "WaitingRoomPanelMediator";
		/// <summary>
		/// Raised by the view's back action and by STOP_VIDEO_AND_GOHOME while in the live house
		/// scene.
		/// </summary>
		public System.Action OnPageBack;
		/// <summary>
		/// Set by START_PLAY_LIVEHOUSE and UPDATE_LIVE_HOUSE_INFO; its status is overwritten when a
		/// status observation differs.
		/// </summary>
		private ContentItemVO liveHouseContent;
		/// <summary>
		/// Unix seconds when playing began; 0 means no interval is running.
		/// </summary>
		private int reportPlaytimeStart;

		/// <summary>
		/// Reset to true on each START_PLAY_LIVEHOUSE and cleared after the first VodVV report, so
		/// each started live house is reported once.
		/// </summary>
		private bool NeedReportVodvv = true;

		public WaitingRoomPanelMediator(WaitingRoomPanel view):base(NAME,view){
			
			View.OnBack += () => {
				if(OnPageBack!=null){
					OnPageBack();
				} 
			};
			View.OnPlayVideo+= PlayVideo;
			View.OnPauseVideo+= PauseVideo;
		}

		private WaitingRoomPanel View{
			get{
				return (WaitingRoomPanel)ViewComponent;
			}
		}

		/// <summary>
		/// A new list is built on each read; its names must match the cases in HandleNotification,
		/// or the default branch logs an error.
		/// </summary>
		public override IEnumerable<string> ListNotificationInterests {
			get {
				IList<string> list = new List<string>();
				list.Add(GalnetixNote.START_PLAY_LIVEHOUSE);
				list.Add(GalnetixNote.SHOW_WAITING_ROOM);
				list.Add(GalnetixNote.LIVE_COUNT_DOWN);
				list.Add(GalnetixNote.LIVE_HOUSE_STATUS_OBSERVE);
				list.Add(GalnetixNote.UPDATE_LIVE_HOUSE_INFO);
				list.Add(GalnetixNote.PAUSE_VIDEO);
				list.Add(GalnetixNote.RESUME_VIDEO);
				list.Add(GalnetixNote.STOP_VIDEO_AND_GOHOME);
				list.Add(GalnetixNote.HIDE_WAITING_ROOM);
				return list;
			}
		}
		public override void HandleNotification (INotification note)
		{
			switch (note.Name) {
			case GalnetixNote.PAUSE_VIDEO:
				if(LorsaNexManager.LIVE_HOUSE_SCENE){
					View.PauseOutside();
				}
				break;
			case GalnetixNote.RESUME_VIDEO:
				if(LorsaNexManager.LIVE_HOUSE_SCENE){
					View.ResumeOutside();
				}
				break;
			case GalnetixNote.START_PLAY_LIVEHOUSE:
				NeedReportVodvv = true;
				liveHouseContent = note.Body as ContentItemVO;
				StartPlayVideo(liveHouseContent);
				break;
			case GalnetixNote.SHOW_WAITING_ROOM:
				View.ShowPanel();
				break;
			case GalnetixNote.LIVE_COUNT_DOWN:
				// The body is split on '|' and only the second field reaches the view; for
				// example, "x|05:00" shows "05:00".
				string countval = note.Body.ToString();
				if(countval==null){
					return;
				}
				string[] val = countval.Split(new char[]{'|'});
				View.SetCountDownTime(val[1]);
				break;
			case GalnetixNote.LIVE_HOUSE_STATUS_OBSERVE:
				// The body must parse as an int; on a change from the stored status, the newest
				// details are requested before the stored status is updated.
				int activityStatus = int.Parse(note.Body.ToString());
				if(liveHouseContent!=null && liveHouseContent.liveHouseStatus!=activityStatus){
					LorsaNexManager.Instance.GetLiveHouseNewestDetail();
					liveHouseContent.liveHouseStatus = activityStatus;
				}
				break;
			case GalnetixNote.UPDATE_LIVE_HOUSE_INFO:
				liveHouseContent = note.Body as ContentItemVO;
				// A playing status fades to black and back over 1 second each before the info is
				// reapplied.
				if(liveHouseContent.liveHouseStatus==ContentItemVO.LIVE_HOUSE_PLAYING){
					GalnetixScreenFadeOut.FadeOutToBlack(1f);
					GalnetixScreenFadeOut.FadeInFromBlack(1f);
				}
				View.ShowPanel();
				updateLiveHouseInfo();
				break;
			case GalnetixNote.STOP_VIDEO_AND_GOHOME:
				if(LorsaNexManager.LIVE_HOUSE_SCENE){
					LorsaNexNetworkManager.Instance.Deactivate();
					OnPageBack();
				}
				break;
			case GalnetixNote.HIDE_WAITING_ROOM:
				View.HidePanel();
				break;
			default:
				Debug.LogError("LiveHousePanelMediator.HandleNotification no case "+ note.Name);
				break;
			}
		}

		public void ShowWaitingRoomPanel(){
			View.ShowView();
		}
		public void HideWaitingRoomPanel(){
			View.HideView();
		}
		public override void OnRegister(){
			base.OnRegister();

			// The panel starts hidden and is shown only by later notes or calls.
			View.HideView();
		}

		public override void OnRemove(){
			base.OnRemove();
		}
		/// <summary>
		/// The order is: stop the music and movie, black out the screen, stop both loops, then
		/// report the view time, which also resets reportPlaytimeStart.
		/// </summary>
		public void OnBack(){
			((ApplicationFacade)ApplicationFacade.Instance).SendNotification(GalnetixNote.STOP_BGM_DIRECT);
			LorsaNexManager.PLAYING = false;
			LorsaNexManager.movieCtrl.Stop();
			LorsaNexManager.movieCtrl.UnLoad();
			LorsaNexManager.ChangeScreenToBlack();	
			LorsaNexManager.HideScreen();
			LorsaNexManager.Instance.stopCountDown();
			HideWaitingRoomPanel();
			LorsaNexManager.Instance.stopLoopLiveHouseStatus();
			LoadingView.Hidden();
			GalnetixReportManager.ReportLiveHouseViewTime(liveHouseContent.videoID,GetPlayTimeMicrosecondsForReport());
		}

		public void PlayVideo(){
			GalnetixReportManager.ReportLiveHouseCickstarButten();
			LorsaNexManager.movieCtrl.Play();
		}
		public void PauseVideo(){
			GalnetixReportManager.ReportLiveHouseCickStopButten();
			LorsaNexManager.movieCtrl.Pause();
		}

		public void StartPlayVideo(ContentItemVO liveHouseContent){
			// Anything already playing is stopped and unloaded first, so two videos never overlap.
			if(LorsaNexManager.PLAYING) { //stop current video
				LorsaNexManager.movieCtrl.Stop();
				LorsaNexManager.movieCtrl.UnLoad();
				LorsaNexManager.ChangeScreenToBlack();
			}
			LorsaNexManager.Instance.startLoopLiveHouseStatus();
			LorsaNexManager.Instance.PlayVideo(liveHouseContent,false);
			LorsaNexManager.Instance.startCountDown();
			GalnetixSceneManager.Instance.ShowLiveNoVideoScene();
			ShowWaitingRoomPanel();
			updateLiveHouseInfo();
			if(liveHouseContent.liveHouseStatus ==ContentItemVO.LIVE_HOUSE_PLAYING){
				this.reportPlaytimeStart = CommonUtils.currentUnixTimeNumber();
			}
		}

		/// <summary>
		/// Returns the elapsed seconds multiplied by 1000 and clears the start time, so a second
		/// call returns 0; for example, a start of 1000 and an end of 1090 give 90000.
		/// </summary>
		public int GetPlayTimeMicrosecondsForReport(){
			if(reportPlaytimeStart==0){
				return 0;
			}
			int end = CommonUtils.currentUnixTimeNumber();
			int timeuse = end - reportPlaytimeStart;
			reportPlaytimeStart = 0;
			return timeuse * 1000;
		}

		public void updateLiveHouseInfo(){
			View.ChangeLiveHouseInfo(liveHouseContent);
			// A live that has not started shows the panel, marks playback as stopped and runs the
			// countdown from countDown.
			if(liveHouseContent.liveHouseStatus == ContentItemVO.LIVE_HOUSE_NOT_READY) {//尚未开始
				View.ShowPanel();
				LorsaNexManager.PLAYING = false;
				LorsaNexManager.Instance.startLiveCountDownTimer(liveHouseContent.countDown);
			}else if(liveHouseContent.liveHouseStatus == ContentItemVO.LIVE_HOUSE_PLAYING && !LorsaNexManager.PLAYING ) {//直播中
				LoadingView.Hidden();
				this.reportPlaytimeStart = CommonUtils.currentUnixTimeNumber();
				LorsaNexManager.Instance.GoPlay(liveHouseContent.streams[0].address);
				if(NeedReportVodvv){
					GalnetixReportManager.ReportVodVV("LiveHouse");
					NeedReportVodvv = false;
				}
			} else if (liveHouseContent.liveHouseStatus == ContentItemVO.LIVE_HOUSE_CLOSED_CAPTIONING || liveHouseContent.liveHouseStatus == ContentItemVO.LIVE_HOUSE_ENDING) {//已结束  不可播放
				LorsaNexManager.PLAYING = false;
				LorsaNexManager.Instance.stopLive();
				View.ShowPanel();
			}
		}
	}
}
