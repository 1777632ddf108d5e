/*
 * PureMVC mediator for a WonderfulClipsCountDownPanel: it keeps the live start time passed to
 * refreshPanel and shows or hides the panel's countdown in response to notifications. The
 * countdown is shown on SHOW_CONTROL_PLAY only while PagePlayVideo is the top page previewing a
 * live item that is not ready and a wonderful-clips video is playing. Hide requests are ignored
 * while the panel reports a toast through isToast. Registering the mediator hides both the
 * countdown and the toast.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using DG.Tweening;

namespace WelriRex
{
    /// <summary>
	/// 直播精彩回放倒计时遮罩层
    /// </summary>
    public class WonderfulClipsCountDownMediator : Mediator, IMediator
    {
		#region Member

		/// <summary>
		/// Declared with new, so it hides the NAME inherited from Mediator.
		/// </summary>
		public new const string NAME = "WonderfulClipsCountDownMediator";

		private WonderfulClipsCountDownPanel _countDwonPanel;

		private string liveBeginTimeStr;
		#endregion

		#region Method

		public WonderfulClipsCountDownMediator(WonderfulClipsCountDownPanel countDownPanel, string name)
            : base(name, countDownPanel)
        {
			_countDwonPanel = countDownPanel;
        }


		private WonderfulClipsCountDownPanel ViewCountDownPanel
		{
			get { return _countDwonPanel; }
		}

		public override void OnRegister()
		{
			base.OnRegister();
			// The panel starts hidden as soon as the mediator is registered.
			HideView ();
		}

		public void refreshPanel(ContentItemVO contentData)
		{
			ViewCountDownPanel.updatePreviewInfo(contentData);
			// Handed to updateCountDown on each qualifying SHOW_CONTROL_PLAY, so refreshPanel must
			// run first or that call gets null.
			liveBeginTimeStr = contentData.beginTime; 
		}
		#endregion

		#region 通知

		public override IEnumerable<string> ListNotificationInterests
		{
			get
			{
				return new List<string>{
					"BACK_LIVE_PREVIEW_FROM_LIVE_BACK",
					"HIDE_PANEL_VIDEO_RECOMMEND",
					"SHOW_CONTROL_PLAY",
					"HIDE_CONTROL_PLAY"
				};
			}
		}

		public override void HandleNotification (INotification note)
		{
			switch (note.Name) {
			case "BACK_LIVE_PREVIEW_FROM_LIVE_BACK":
				ViewCountDownPanel.ShowBackPreviewToast();
				break;
			case "SHOW_CONTROL_PLAY":
				if (NeedWonderfulClipsCountDownForCurrentLiveCategory()) {
					ShowCountDown();
					ViewCountDownPanel.updateCountDown(liveBeginTimeStr);
				} else if (!ViewCountDownPanel.isToast) {
					HideCountDown();
				}
				break;
			case "HIDE_CONTROL_PLAY":
				// Hiding waits while a toast is showing, so the toast stays on screen.
				if(!ViewCountDownPanel.isToast){
					HideCountDown();
				}
				break;
			case "HIDE_PANEL_VIDEO_RECOMMEND":
				if(!ViewCountDownPanel.isToast){
					HideCountDown();
				}
				break;
			default:
				Debug.LogError("LivePreviewWonderfulClipsMediator.HandleNotification no case " + note.Name);
				break;

			}
		}

		private bool NeedWonderfulClipsCountDownForCurrentLiveCategory() {
			// All five conditions must hold; null checks come before their fields are read.
			if (WelriRexPage.IsTopPage<PagePlayVideo> () && PagePlayVideo.previewContentItemVO != null
				&& PagePlayVideo.previewContentItemVO.liveStatus == ContentItemVO.LIVE_NOT_READY
				&& !ViewCountDownPanel.isToast
				&& LorsaNex.LorsaNexManager.CurrentPlayVideo != null
				&& LorsaNex.LorsaNexManager.CurrentPlayVideo.isWonderfulClips) {
				return true;
			}
			return false;
		}

    /// <summary>
    /// show Controller
    /// </summary>
    public void ShowCountDown()
    {
			ViewCountDownPanel.ShowCountDown();
    }

    /// <summary>
    /// hide Controller
    /// </summary>
    public void HideCountDown()
    {
			ViewCountDownPanel.HideCountDown();
    }


		/// <summary>
		/// Clears both the countdown and the back-preview toast, unlike HideCountDown, which leaves
		/// the toast alone.
		/// </summary>
		public void HideView()
		{
			ViewCountDownPanel.HideCountDown();

			ViewCountDownPanel.HideBackPreviewToast ();
		}

		#endregion
    }

}
