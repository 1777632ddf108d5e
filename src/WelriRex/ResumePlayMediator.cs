/*
 * Runs a panel that offers three choices: play the next video, replay, or cancel.
 * SHOW_RESUMEPLAY_PANEL stores the next video from the notification body, labels the panel with
 * its name and shows it; HIDE_RESUMEPLAY_PANEL clears that video and hides the panel. The button
 * handlers only send facade notifications, except cancel, which leaves the play page for the home
 * scene. Whether the panel is shown toward the camera depends on the current entry video and the
 * playing video.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using LorsaNex;

namespace WelriRex
{
    public class ResumePlayMediator : Mediator
    {
        public const string NAME = "ResumePlayMediator";

        #region 属性
        private VideoControlPanelMediator videoPanel;
        /// <summary>
        /// Set only by SHOW_RESUMEPLAY_PANEL and cleared by HIDE_RESUMEPLAY_PANEL; OnPlayNext sends
        /// it as the body of START_PLAY_VIDEO.
        /// </summary>
        private ContentItemVO videoNext;//下个视频的数据
        #endregion 属性

        #region 方法

        #region 构造函数

        /// <summary>
        /// The mediator is registered as NAME; the name argument is not used.
        /// </summary>
        public ResumePlayMediator(ResumePlayPanel resumePlayPanel, String name)
            : base(NAME, resumePlayPanel)
        {
            this._resumePlayPanel = resumePlayPanel;

            ViewResumePlayPanel.OnPlayNext += OnPlayNext;
            ViewResumePlayPanel.OnReplay += OnRePlay;
            ViewResumePlayPanel.OnCancel += OnCancel;
        }

        #endregion 构造函数

        #region 属性 - 可视化对象

        private ResumePlayPanel _resumePlayPanel;

        private ResumePlayPanel ViewResumePlayPanel
        {
            get { return _resumePlayPanel; }
        }

        #endregion 属性 - 可视化对象

        #region 方法 - 界面操作

        private void OnSetLabel(string nextVideoName)
        {
            ViewResumePlayPanel.SetLabel(nextVideoName);
        }

        /// <summary>
        /// 点击“下一个”按钮
        /// </summary>
        private void OnPlayNext()
        {
            // Starts the stored next video, then asks the tidbits and selection lists to refresh.
            ApplicationFacade.Instance.SendNotification("START_PLAY_VIDEO", videoNext);
            ApplicationFacade.Instance.SendNotification("REFRESH_SELECTION_TIDBITS");
            ApplicationFacade.Instance.SendNotification("REFRESH_SELECTION_LIST");
        }

        /// <summary>
        /// 点击“重播”按钮
        /// </summary>
        private void OnRePlay()
        {
            ApplicationFacade.Instance.SendNotification("CURRENT_VIDEO");
        }

        /// <summary>
        /// 点击“取消”按钮
        /// </summary>
        private void OnCancel()
        {
            // Hides the panel at once; the page closes and the home scene appears only after the
            // fade.
            OnHide();
            GalnetixScreenFadeOut.FadeBlack2Black(() => 
            {
                WelriRexPage.ClosePage();
                GalnetixSceneManager.Instance.ShowHomeScene();
             });
        }

        /// <summary>
        /// 隐藏
        /// </summary>
        private void OnHide()
        {
            ViewResumePlayPanel.HideView();
        }

        /// <summary>
        /// 显示
        /// </summary>
        private void OnShow()
        {
            ViewResumePlayPanel.ShowView();
            ShowToCamera();
            // PlayVideoMediator answers this by showing its menu panel when PagePlayVideo is on
            // top.
            SendNotification("HIDE_CONTROL_PLAY");
        }

        private void ShowToCamera()
        {
           // Defaults to false: a live entry video, or no current play video, keeps it off.
           // Otherwise it turns on for a movie or movie library series played outside the local
           // category, or whenever the live trailer scene flag is set.
           bool showCam = false;
            ContentItemVO currentLiveVideoVo = PagePlayVideo.entryContentItemVO;
            if (currentLiveVideoVo != null && currentLiveVideoVo.isLive)
            {
                showCam = false;
            }
            else
            {
                var data = LorsaNexManager.CurrentPlayVideo;

                if (data != null)
				{
					showCam = (!GalnetixDataManager.useLocalCategory && data.isMovieOrMovieLibrarySeries) || LorsaNexManager.PLAY_LIVE_TRAILER_SCENE;
                }

            }

            ViewResumePlayPanel.ShowToCamera(showCam);
        }

        /// <summary>
        /// 锁死摄像头操作
        /// </summary>
        public void LockUIWithCamera()
        {
            ViewResumePlayPanel.LockUIWithCamera();
        }

        /// <summary>
        /// 解锁摄像头
        /// </summary>
        public void UnLockUIWithCamera()
        {
            ViewResumePlayPanel.UnlockUIWithCamera();
        }
        #endregion 方法 - 界面操作

        #endregion 方法

        #region 方法 - 接收消息

        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                return new List<string> 
                { 
                    "SHOW_RESUMEPLAY_PANEL",
                    "HIDE_RESUMEPLAY_PANEL"
                };
            }
        }

        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
                case "SHOW_RESUMEPLAY_PANEL":
                    // A null body logs an error and leaves the panel and the stored video as they
                    // were.
                    if (note.Body != null)
                    {
                        videoNext = note.Body as ContentItemVO;
                        OnSetLabel(videoNext.name);
                        OnShow();
                    }
                    else
                    {
                        Debug.LogError("data of SET_RESUMEPLAY_VIDEONAME is null");
                    }
                    break;
                case "HIDE_RESUMEPLAY_PANEL":
                    videoNext = null;
                    OnHide();
                    break;
				
            }
        }
        #endregion
    }
}
