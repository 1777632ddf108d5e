/*
 * Handles the home screen's tab buttons for cinema, 360 video and live: it marks one tab as
 * selected and tells listeners which content to load. A click on a tab always selects it first;
 * only when the matching OnLoad callback is set does it send the click reports and invoke that
 * callback. RefreshUI unselects all three tabs and then selects itemSelected, so exactly one of
 * them looks selected. ShowDiscoveryView and ShowMineView select a tab and show the panel without
 * raising any load callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WelriRex
{

    /// <summary>
    /// 管理首页内容中出现的菜单按钮，并提供
    /// 相应的代码接口
    /// </summary>
    public class TabPanel : MonoBehaviour
    {
        public YKTabItem CurrentSelectItem; // 当前选中的选项卡
        public YKTabItem itemHome; // 首页
        public YKTabItem itemCinema; // 电影
        public YKTabItem itemPano360; // 360视频
        public YKTabItem itemLive; // 直播
        public YKTabItem itemSelected; // 当前选中

        public System.Action OnLoadCinema; // 加载电影
        public System.Action OnLoadPano360; // 加载360视频
        public System.Action OnLoadLive; // 加载直播

        private List<YKTabItem> itemList = new List<YKTabItem>(); // 列表

        private void Awake()
        {
            // Marks the 360 tab as selected but does not call RefreshUI, so the tab colors stay as
            // they are until the first Select call.
            itemSelected = itemPano360;
            itemPano360.SetTitle("360°");
            itemLive.SetTitle("直播");
            itemCinema.SetTitle("巨幕");
        }


        private void Start()
        {
            // Handlers are attached in Start, so clicks only take effect after Start has run.
            itemCinema.OnClick += () => 
            {
                // The selection changes even when no listener is set; the reports are sent only
                // together with the load callback.
                SelectCinema();

                if (OnLoadCinema != null)
                {
                    GalnetixReportManager.EventID_beltetecClickTab(itemCinema.txtTitle.text);

                    GalnetixUtReportManager.OnNavigationButtonClick("Page_Navigation", "Click_tab_cinema");

                    OnLoadCinema();
                }
            };

            itemPano360.OnClick += () => 
            {
                SelectPano360();

                if (OnLoadPano360 != null)
                {
                    GalnetixReportManager.EventID_beltetecClickTab(itemPano360.txtTitle.text);

                    GalnetixUtReportManager.OnNavigationButtonClick("Page_Navigation", "Click_tab_360");

                    OnLoadPano360();
                }
            };

            itemLive.OnClick += () => 
            {               
                SelectLive();

                if (OnLoadLive != null)
                {
                    GalnetixReportManager.EventID_beltetecClickTab(itemLive.txtTitle.text);

                    GalnetixUtReportManager.OnNavigationButtonClick("Page_Navigation", "Click_tab_live");

                    OnLoadLive();
                }
            };
        }


        /// <summary>
        /// Selects the cinema tab and shows the panel without raising OnLoadCinema, so any content
        /// load is left to the caller.
        /// </summary>
        public void ShowDiscoveryView()
        {
            SelectCinema();
            ShowView();
        }

        public void ShowMineView()
        {
            SelectLive();
            ShowView();
        }

        public void ShowView()
        {
            gameObject.SetActive(true);
        }

        public void HideView()
        {
            gameObject.SetActive(false);
        }


        // 选择影剧选项卡
        public void SelectCinema()
        {           
            itemSelected = itemCinema;

            RefreshUI();
        }

        // 选择360选项卡
        public void SelectPano360()
        {
            itemSelected = itemPano360;
            RefreshUI();
        }

        // 选择直播选项卡
        public void SelectLive()
        {

            itemSelected = itemLive;
            RefreshUI();
        }

        // 全部取消选中颜色
        private void RefreshUI()
        {
            // Only the three content tabs are reset; itemHome is never selected or unselected
            // here.
            itemCinema.SetUnselected();
            itemPano360.SetUnselected();
            itemLive.SetUnselected();
            itemSelected.SetSelected(); // 设置当前选项卡为设置字体白色、设置拖尾选中白色
        }




    }
}
