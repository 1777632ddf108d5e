/*
 * Ties the play-video menu panel to the play scene. Its menu click sends a notification chosen
 * from the LorsaNexManager scene flags. Four notifications show or hide the panel, and they take
 * effect only while PagePlayVideo is the top page.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using LorsaNex;

namespace WelriRex
{
    public class PlayVideoMediator : Mediator

    {

        #region 属性
        public const string NAME = "PlayVideoMediator";

        public System.Action OnBtnMenu;

        #endregion 属性

        #region 方法

        #region 构造函数

        public PlayVideoMediator(PlayVideoPanel ViewComponent)
            : base(NAME, ViewComponent)


        {
			// View reads the base view component, which base(...) has already set, so subscribing
			// here is possible.
			View.OnMenuClick += OnVideoMenuClick;
        }

        #endregion 构造函数

        #region 方法 - 界面操作

		private void OnVideoMenuClick(){
            Debug.Log("PlayVideoMediator.OnVideoMenuClick");
            // Does nothing outside PLAY_SCENE. Inside it, the live-house scene opens the waiting
            // room; otherwise the playback controls are requested, unless the live-ready or
            // network scene is set, in which case the click has no effect.
            if (LorsaNexManager.PLAY_SCENE)
            {
                if(LorsaNexManager.LIVE_HOUSE_SCENE){
					ApplicationFacade.Instance.SendNotification("SHOW_WAITING_ROOM");
				}else if(!LorsaNexManager.PLAY_LIVE_READY_SCENE && !LorsaNexNetworkManager.NETWORK_SCENE){
					ApplicationFacade.Instance.SendNotification("SHOW_CONTROL_PLAY");
				}else{
                	
				}
            }
        }

		private PlayVideoPanel View
		{
			get
			{
				return (PlayVideoPanel)ViewComponent;
			}
		}

        public void ShowView()
        {
            View.ShowView();
        }

        public void HideView()
        {
            View.HideView();
        }
        #endregion 方法 - 界面操作

        #endregion 方法

        public override void OnRegister()
        {
            base.OnRegister();
        }

        #region 方法 - 接收消息

        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                IList<string> list = new List<string>();
                list.Add("SHOW_CONTROL_PLAY");
                list.Add("HIDE_CONTROL_PLAY");
                list.Add("SHOW_PLAY_VIDEO_MENU");
                list.Add("HIDE_PLAY_VIDEO_MENU");
                return list;
            }
        }

        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
            // SHOW_CONTROL_PLAY and HIDE_CONTROL_PLAY act in reverse: showing the playback
            // controls hides this menu and hiding them brings it back, so the two panels take
            // turns. ResumePlayMediator sends HIDE_CONTROL_PLAY when its panel appears.
            case "SHOW_CONTROL_PLAY":
                if (WelriRexPage.IsTopPage<PagePlayVideo>())
                {
                    View.HideView();
                }
                break;
            case "HIDE_CONTROL_PLAY":
                if (WelriRexPage.IsTopPage<PagePlayVideo>())
                {
                    View.ShowView();
                }
                break;
            case "SHOW_PLAY_VIDEO_MENU":
                if (WelriRexPage.IsTopPage<PagePlayVideo>())
                {
                    View.ShowView();
                }
                break;
            case "HIDE_PLAY_VIDEO_MENU":
                if (WelriRexPage.IsTopPage<PagePlayVideo>())
                {
                    View.HideView();
                };
                break;
            default:
                Debug.LogError("PlayVideoMediator.HandleNotification no case " + note.Name);
                break;
            }
        }
        #endregion

    }
}
