/*
 * Chooses and opens the main category tab. A SHOW_MAIN_TAB notification makes LoadTabData request
 * the home tab from the server, decrypt the reply and parse it into a TabResult. loadPageByTab
 * then swaps to that tab's page through WelriRexPage.ExchangePage, marks the tab selected in the
 * panel and sets the report page URL before UpdateNextPageProperty. The panel's own tab buttons
 * call the same load handlers directly, without the selection or report steps. The panel is hidden
 * at registration until ShowView is called.
 */
using System;
using System.Net.Cache;
using System.Net.Security;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using VRStandardAssets.Utils;

namespace WelriRex
{
    /// <summary>
    /// Mediator for the main category tabs; on SHOW_MAIN_TAB it asks the server which tab to open
    /// first.
    /// </summary>
    public class TabListMediator : Mediator
    {
        public new const string NAME = "TabListMediator";

        public System.Action OnBtnBack;

        public TabListMediator(TabPanel ViewComponent)
            : base(TabListMediator.NAME , ViewComponent)
        {
            // The panel's tab events switch pages straight away. Only the server-driven path in
            // loadPageByTab also updates the selection and the report URL.
            View.OnLoadCinema += TabItem_LoadCinema;
            View.OnLoadPano360 += TabItem_LoadPano360;
            View.OnLoadLive += TabItem_LoadLive;
        }

        private TabPanel View
        {
            get { return (TabPanel)ViewComponent; }
        }

        void TabItem_LoadPano360()
        {
            WelriRexPage.ExchangePage<PageTabPano360>(null);
        }

        void TabItem_LoadCinema()
        {
            WelriRexPage.ExchangePage<PageTabCinema>(null);
        }

        void TabItem_LoadLive()
        {
            // The live category is made active first, so the page reset on the next line applies
            // to the live category rather than to the previously active one.
            GalnetixDataManager.SetUseLiveCategory();
            // The live tab always starts again at page 1.
            GalnetixDataManager.currentActiveCategory.CurrentPageNum = 1;
            WelriRexPage.ExchangePage<PageTabLive>(null);
        }

        public void SetCinemaSelected()
        {
            View.SelectCinema();
        }

        public void SetPano360Selected()
        {
            View.SelectPano360();
        }

        public void SetLiveSelected()
        {
            View.SelectLive();
        }

        public void ShowView()
        {
            View.ShowView();
        }

        public void HideView()
        {
            View.HideView();
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // The tab panel is hidden when the mediator is registered, before any tab data has
            // been loaded.
            this.HideView();
        }

        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                IList<string> interests = new List<string>();
                interests.Add(GalnetixNote.SHOW_MAIN_TAB);
                return interests;
            }
        }

        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
                case GalnetixNote.SHOW_MAIN_TAB:
                    {
                        LoadTabData();
                        break;
                    }
                default:
                    {
                        Debug.LogError("TabListMediator.HandleNotification no case " + note.Name);
                        break;
                    }
            }
        }

        private void LoadTabData()
        {
            UnityEngine.Debug.Log("准备拉取首页信息！");
            // Any failure (empty decrypted reply, bad code or network error) falls back to the 360
            // tab.
            HttpAPIManager.GetHomeTab(success =>
            {

                // The raw reply is decrypted before parsing. An empty decrypted string never
                // reaches JsonMapper and opens the 360 tab instead.
                var resDes = HttpAPIManager.DesDecryptFromServer(success);
                if (string.IsNullOrEmpty(resDes))
                {
                    this.loadPageByTab((int)TabType.TAB360);
                    return;
                }
                
                TabResult jsonData = JsonMapper.ToObject<TabResult>(resDes);
                // Only a parsed reply with code 1 is trusted, and its result field is used as the
                // tab type. Any other code, or a null parse result, opens the 360 tab.
                if (jsonData != null && jsonData.code == 1)
                {
                    loadPageByTab(jsonData.result);
                }
                else
                {
                    loadPageByTab((int)TabType.TAB360);
                }

            }, error =>
            {
                loadPageByTab((int)TabType.TAB360);
                // With no network the local video page is shown above the 360 tab.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    WelriRexPage.ShowPage<PageLocalVideo>();
                }
            });
        }

        /// <summary>
        /// Unknown tab types fall to the 360 tab. The report page URL must be set before
        /// UpdateNextPageProperty reads it.
        /// </summary>
        private void loadPageByTab(int type)
        {
            // The two named cases each switch the page, select the matching tab and look up the
            // report spm for that tab. Every other value takes the default 360 path.
            switch (type)
            {
                case (int)TabType.TAB_LIVE:
                    TabItem_LoadLive();
                    SetLiveSelected();
                    GalnetixUtReportManager.page_url = GalnetixUtReportManager.TryGetSpm("Click_tab_live");
                    break;
                case (int)TabType.TAB_CINEMA:
                    TabItem_LoadCinema();
                    SetCinemaSelected();
                    GalnetixUtReportManager.page_url = GalnetixUtReportManager.TryGetSpm("Click_tab_cinema");
                    break;
                default:
                    TabItem_LoadPano360();
                    SetPano360Selected();
                    GalnetixUtReportManager.page_url = GalnetixUtReportManager.TryGetSpm("Click_tab_360");
                    break;
            }
            // This runs after page_url is set in every case, so it always sees the URL of the tab
            // that was just opened.
            GalnetixUtReportManager.UpdateNextPageProperty();
        }
    }
}
