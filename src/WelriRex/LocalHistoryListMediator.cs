/*
 * Drives the history and local viewing record screens through two panels: a card list panel and a
 * header panel. The header panel is the base view component. Its back event hides the empty-state
 * panel and calls OnPageBack. Its clean event asks for confirmation and, once confirmed, shows the
 * empty-state panel and sends HIDE_HISTORY_CARD_LIST, which hides the cards and calls the history
 * delete API. RefreshHistory and GetLocalVideos each switch the category flag and then send
 * LOAD_HISTORY_CARD_LIST for page 1 with a new lock id. When a history report completes, the
 * history list is reloaded if the history category is in use.
 */
namespace WelriRex
{
    using System;
    using HttpSoft;
    using System.Collections.Generic;
    using PureMVC.Interfaces;
    using PureMVC.Patterns;

    /// <summary>
    /// 历史记录和本地观影记录列表
    /// </summary>
    public class LocalHistoryListMediator : Mediator
    {
        public new const string NAME = "LocalHistoryListMediator";

        public Action OnPageBack;
        public Action OnCleanClick;

        /// <summary>
        /// Set from the facade in OnRegister.
        /// </summary>
        SubHistoryListProxy menuProxy;

        private SubHistoryListPanel _cardPanel;
        private SubLocalHistoryPanel _localPanel;

        /// <summary>
        /// Only the header panel goes to the base constructor; the card panel is just stored for
        /// HandleNotification.
        /// </summary>
        public LocalHistoryListMediator(SubHistoryListPanel cardlistView, SubLocalHistoryPanel localView) : base(NAME,
                localView)
        {
            _cardPanel = cardlistView;
            _localPanel = localView;

            _localPanel.OnBack += () =>
            {
                // The empty-state panel is hidden only when something has subscribed to
                // OnPageBack.
                if (OnPageBack != null)
                {
                    EmpityPanel.Instance.Hide();
                    OnPageBack();
                }
            };

            _localPanel.OnClean += () =>
            {
                // A clean request is ignored while the empty-state panel is showing, so no second
                // confirmation can open on top of it.
                if (EmpityPanel.Instance.isActiveAndEnabled)
                    return;

                // The confirm action is the lambda; null is passed as the other action.
                TwoConfirmationPanel.ShowPanel("是否清空历史记录", () =>
                {
                    // The empty-state panel is shown even when OnCleanClick is null.
                    // HIDE_HISTORY_CARD_LIST is sent before OnCleanClick runs.
                    EmpityPanel.Instance.Show();
                    if (OnCleanClick != null)
                    {
                        SendNotification("HIDE_HISTORY_CARD_LIST");
                        OnCleanClick();
                    }
                }, null);
            };
        }


        private SubHistoryListPanel ViewCardPanel
        {
            get { return _cardPanel; }
        }

        private SubLocalHistoryPanel ViewLocalPanel
        {
            get { return _localPanel; }
        }

        /// <summary>
        /// 刷新历史记录
        /// </summary>
        public void RefreshHistory()
        {
            // The history flag is set first; the category id is then read from
            // currentHistoryCategory.
            GalnetixDataManager.SetUseHistoryCategory();

            CategoryListProxy.CategoryInfo info = new CategoryListProxy.CategoryInfo(
                    GalnetixDataManager.currentHistoryCategory.categoryInfo.CategoryId, 1,
                    LockManager.Instance.GenNextLoadCardListLockId());

            ApplicationFacade.Instance.SendNotification("LOAD_HISTORY_CARD_LIST", info);
        }


        /// <summary>
        /// 刷新本地观影记录
        /// </summary>
        public void GetLocalVideos()
        {
            GalnetixDataManager.SetUseLocalCategory();
            // The local category is replaced with a fresh CurrentCategoryInfo before the load
            // request is sent.
            GalnetixDataManager.currentLocalCategory = new CurrentCategoryInfo();
            
            // Local records use the fixed category id -500 instead of a current category's id, and
            // start at page 1 like history.
            SendNotification("LOAD_HISTORY_CARD_LIST",
                new CategoryListProxy.CategoryInfo(-500, 1,
                    LockManager.Instance.GenNextLoadCardListLockId()));
        }


        /*
         * 以下 VIEW 相关
         */
        public void SetTitle(string title)
        {
            ViewLocalPanel.SetTitle(title);
        }
        
        public void SwitchHistoryLocalRelativeButton(int showType)
        {
            ViewLocalPanel.SwitchHistoryLocalRelativeButton(showType);
        }

        public void ShowPanel()
        {
            ViewLocalPanel.Show();
        }

        public void HidePanel()
        {
            ViewLocalPanel.Hide();
        }

        public override void OnRegister()
        {
            base.OnRegister();
            menuProxy = Facade.RetrieveProxy("SubHistoryListProxy") as SubHistoryListProxy;
            // The header panel starts hidden; the card panel is left as it is.
            ViewLocalPanel.Hide();
        }


        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                return new List<string>
                {
                    "HIDE_FLIPBUTTON",
                    "HIDE_HISTORY_CARD_LIST",
                    "ON_HISTORY_REPORT_COMPLETE"
                };
            }
        }

        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
                case "HIDE_FLIPBUTTON":
                    // HIDE_FLIPBUTTON only hides the cards; unlike HIDE_HISTORY_CARD_LIST, it
                    // requests no deletion.
                    ViewCardPanel.HideView();
                    break;
                case "HIDE_HISTORY_CARD_LIST":
                    ViewCardPanel.HideView();
                    //清除历史记录接口
                    HttpAPIManager.DeleteHistoryRecord((string result) => { }, (string errorMsg) => { });
                    break;
                case "ON_HISTORY_REPORT_COMPLETE":
                    // A completed report reloads the list only while the history category is in
                    // use.
                    if (GalnetixDataManager.useHistoryCategory)
                    {
                        RefreshHistory();
                    }
                    break;
                default:
                    UnityEngine.Debug.LogError("LocalHistoryListMediator.HandleNotification no case " + note.Name);
                    break;
            }
        }


    }
}
