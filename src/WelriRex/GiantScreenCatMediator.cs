/*
 * Mediates a CategoryListPanel for giant-screen categories. The panel starts hidden. When the
 * proxy's list updates, the first item becomes the current cinema category and all items fill the
 * panel. A category click stores that category in GalnetixDataManager and sends notifications that
 * load its card list and refresh the movie library entrance. SAVE_CARD_LIST_PN hands a saved page
 * number back to the panel.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using Notification = GalnetixNote;

namespace WelriRex
{
    public class GiantScreenCatMediator : Mediator, IMediator
    {
        public new const string NAME = "GiantScreenCatMediator";

        VRStandardAssets.Utils.VRInput.SLIDESTATE LastSlidState;

        private GiantScreenCatProxy cateProxy;

        public GiantScreenCatMediator(CategoryListPanel ViewComponent) : base(NAME, ViewComponent)
        {
            this.ViewComponent = ViewComponent;
            // Hides the panel and wires its category click event at construction, before
            // registration.
            View.HideView();
            View.OnCategoryClick += CategoryItem_LoadList;
        }

        private CategoryListPanel View
        {
            get
            {
                return (CategoryListPanel)ViewComponent;
            }
        }

        void CategoryItem_LoadList(ContentItemVO contentData,int pageNumber)
        {
            GalnetixDataManager.currentCinemaCategory = new CurrentCategoryInfo(contentData);      // 保存当前点击的分类ID

            GalnetixDataManager.SetUseCinemaCategory();

            // Each click generates a new lock id, which travels with the category id and page
            // number in the LOAD_CATE_GIANTSCREEN_LIST body.
            GiantScreenCatProxy.CategoryInfo data = new GiantScreenCatProxy.CategoryInfo(contentData.CategoryId, pageNumber, LockManager.Instance.GenNextLoadCardListLockId());
            // Notifications go out in a fixed order: the click, then the list load with its data,
            // then the entrance refresh with the clicked content.
            SendNotification(Notification.Click_CATEGORY_ITEM);
            SendNotification(Notification.LOAD_CATE_GIANTSCREEN_LIST, data);
            SendNotification(Notification.REFRESH_MOVIELIBRARY_ENTRANCE, contentData);
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public void ShowCategoryPanel()
        {
            View.ShowView();
        }

        public void HideCategoryPanel()
        {
            View.HideView();
        }

        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                IList<string> notificationList = new List<string>();

                notificationList.Add(Notification.UPDATE_CATEGIANTSCREENCAT_LIST);
                notificationList.Add(Notification.SAVE_CARD_LIST_PN);

                return notificationList;
            }
        }

        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
                case Notification.UPDATE_CATEGIANTSCREENCAT_LIST:
                    GiantScreenCatProxy cateProxy = (GiantScreenCatProxy)Facade.RetrieveProxy(GiantScreenCatProxy.NAME);
                    // Items must hold at least one entry, because the first item is used as the
                    // default category.
                    GiantScreenCatProxy.CategoryInfo data = new GiantScreenCatProxy.CategoryInfo(cateProxy.Items[0].CategoryId, 0, LockManager.Instance.GenNextLoadCardListLockId());

                    GalnetixDataManager.currentCinemaCategory = new CurrentCategoryInfo(cateProxy.Items[0]);

                    GalnetixDataManager.SetUseCinemaCategory();

                    View.LoadCategoryList(cateProxy.Items);
                    break;
                case Notification.SAVE_CARD_LIST_PN:
                    // The body must be a CategoryListProxy.CategoryInfo, since a direct cast
                    // throws on any other type.
                    CategoryListProxy.CategoryInfo savedata = (CategoryListProxy.CategoryInfo)note.Body;
                    View.SaveCategoryPn(savedata);
                    break;
                default:
                    Debug.LogError("GiantScreenCatMediator.HandleNotification no case " + note.Name);
                    break;
            }
        }

        /// <summary>
        /// Fetches the proxy from the facade on the first call and caches it. HandleNotification
        /// uses a local of the same name and does not fill this cache.
        /// </summary>
        public GiantScreenCatProxy GetGiantScreenCatProxyy()
        {
            if (cateProxy == null)
            {
                cateProxy = Facade.RetrieveProxy(GiantScreenCatProxy.NAME) as GiantScreenCatProxy;
            }
            return cateProxy;
        }
    }
}
