/*
 * Mediates the 360 tab's category column. Clicking a category makes the 360 category current,
 * stores the clicked item as the current 360 category, then sends Click_CATEGORY_ITEM and
 * LOAD_CARD_LIST. LOAD_CARD_LIST carries the category id, the requested page and a new lock id,
 * which CardListMediator checks before redrawing. UPDATE_CATEGORY_LIST refills the column from
 * CategoryListProxy. Slide up and down scroll it only while it is visible. SAVE_CARD_LIST_PN hands
 * a saved category page to the panel. GetCategoryListProxy fetches the proxy on first use and
 * caches it.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using static VRStandardAssets.Utils.VRInput;

namespace WelriRex
{
    public class CategoryListMediator : Mediator, IMediator
    {
        public new const string NAME = "CategoryListMediator";

        SLIDESTATE LastSlidState;
        private CategoryListProxy cateProxy;

        public CategoryListMediator(CategoryListPanel ViewComponent) : base(NAME, ViewComponent)
        {
            View.OnCategoryClick += CategoryItem_LoadList;
            View.OnPrevious += CategoryPanel_OnPrevious;
            View.OnNext += CategoryPanel_OnNext;
        }

        private CategoryListPanel View
        {
            get
            {
                return (CategoryListPanel)ViewComponent;
            }
        }

        private void CategoryItem_LoadList(ContentItemVO contentData, int pageNumber)
        {
            GalnetixDataManager.SetUsePano360Category();
            GalnetixDataManager.currentPano360Category = new CurrentCategoryInfo(contentData);
            CategoryListProxy.CategoryInfo info = new CategoryListProxy.CategoryInfo(contentData.CategoryId, pageNumber, LockManager.Instance.GenNextLoadCardListLockId());
            // PureMVC delivers notifications synchronously, so handlers of Click_CATEGORY_ITEM
            // finish before the card list load is requested.
            ApplicationFacade.Instance.SendNotification("Click_CATEGORY_ITEM");
            ApplicationFacade.Instance.SendNotification("LOAD_CARD_LIST", info);
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        private void CategoryPanel_OnPrevious()
        {
            // The previous and next buttons scroll the column by 7 in either direction and are
            // reported as tab up or down. Slide input instead calls the panel's own previous and
            // next methods.
            if (View.gameObject.activeInHierarchy)
            {
                GalnetixUtReportManager.OnButtonClick("Page_360", "Click_tab_up");
                View.MoveSlider(-7);
            }
        }
        private void CategoryPanel_OnNext()
        {
            if (View.gameObject.activeInHierarchy)
            {
                GalnetixUtReportManager.OnButtonClick("Page_360", "Click_tab_down");
                View.MoveSlider(7);
            }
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
                IList<string> notes = new List<string>();
                notes.Add("UPDATE_CATEGORY_LIST");

                notes.Add("SAVE_CARD_LIST_PN");

                notes.Add("INPUT_SLIDE_UP");
                notes.Add("INPUT_SLIDE_DOWN");
                return notes;
            }
        }


        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
                case "UPDATE_CATEGORY_LIST":
                    {
                        // This local variable hides the cached field. This path fetches the proxy
                        // again and leaves the field for GetCategoryListProxy to fill.
                        CategoryListProxy cateProxy = (CategoryListProxy)Facade.RetrieveProxy(CategoryListProxy.NAME);
                        // The 360 category is selected again before the panel is filled, so the
                        // data manager points at it while the list loads.
                        GalnetixDataManager.SetUsePano360Category();
                        View.LoadCategoryList(cateProxy.Items);

                        break;
                    }
                case "INPUT_SLIDE_UP":
                    {
                        // Slide up and down are ignored while the column is hidden. When visible,
                        // each slide is reported both to the gaze report and as a tab click.
                        if (View.gameObject.activeInHierarchy)
                        {
                            View.CategoryPanel_OnPrevious();
                            GalnetixReportManager.ReportBeltetecGazeHome("slideup");
                            GalnetixUtReportManager.OnTabButtonClick("Page_360", "Click_360_tab_previous");

                        }
                        break;
                    }

                case "INPUT_SLIDE_DOWN":
                    {
                        if (View.gameObject.activeInHierarchy)
                        {
                            View.CategoryPanel_OnNext();
                            GalnetixReportManager.ReportBeltetecGazeHome("slidedown");
                            GalnetixUtReportManager.OnTabButtonClick("Page_360", "Click_360_tab_next");
                        }
                        break;
                    }

                case "SAVE_CARD_LIST_PN":
                    {
                        // The body must be a CategoryListProxy.CategoryInfo; any other type makes
                        // the cast throw.
                        CategoryListProxy.CategoryInfo contentData = (CategoryListProxy.CategoryInfo)note.Body;
                        View.SaveCategoryPn(contentData);
                        break;
                    }

                default:                    
                    Debug.LogError("CategoryListMediator.HandleNotification no case " + note.Name);
                    break;
            }
        }

        public CategoryListProxy GetCategoryListProxy()
        {
            // The proxy is fetched on first call and cached. If it is not registered yet, the cast
            // returns null and the next call tries again.
            if (cateProxy == null)
            {
                cateProxy = Facade.RetrieveProxy(CategoryListProxy.NAME) as CategoryListProxy;
            }
            return cateProxy;
        }
    }
}
