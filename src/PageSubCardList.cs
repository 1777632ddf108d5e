/*
 * Shows the contents of one album. Refresh reads the album item from the page intent under the key
 * "data", sets the album title, and requests page 1 of that album's cards. Active and Hide show
 * and hide the album header and the sub-list card panel together.
 */
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Interfaces;
using WelriRex;

public class PageSubCardList : WelriRexPage
{
    private AlbumMediator albumPanel;
    private CardListMediator cardListPanel;

    private ContentItemVO currentAlbum;

    public PageSubCardList() : base(UIType.Normal, UIMode.HideOther)
    {
    }

    public override void Init()
    {
        Debug.Log("=====PageSubCardList Init");
        albumPanel = (AlbumMediator)ApplicationFacade.Instance.RetrieveMediator("AlbumMediator");
        cardListPanel = (CardListMediator)ApplicationFacade.Instance.RetrieveMediator("CardListMediator_SUBLIST");
        albumPanel.OnPageBack += OnInputBack;
    }

    public override void Refresh()
    {
        Debug.Log("=====PageSubCardList Refresh");
        if (Intent != null)
        {
            // With no intent, nothing is reloaded. An intent without data logs an error and keeps
            // the previous album.
            ContentItemVO data = (ContentItemVO)Intent.GetData("data");
            if (data != null)
            {
                currentAlbum = data;
                albumPanel.RefreshCategoryData(currentAlbum);
                // A fresh lock id goes with the request. CardListMediator redraws on
                // REFRESH_CARD_LIST only for ids that LockManager still accepts.
                CategoryListProxy.CategoryInfo info = new CategoryListProxy.CategoryInfo(data.CategoryId, 1, LockManager.Instance.GenNextLoadCardListLockId());
                ApplicationFacade.Instance.SendNotification("LOAD_CARD_LIST", info);
            }
            else
            {
                Debug.LogError("=====PageSubCardList refresh intent data is null");
            }
        }
    }


    public override void Active()
    {
        Debug.Log("=====PageSubCardList Active");
        albumPanel.ShowAlbumPanel();
        cardListPanel.ShowCardListPanel();
        base.Active();
    }

    public override void Hide()
    {
        Debug.Log("=====PageSubCardList Hide");
        albumPanel.HideAlbumPanel();
        cardListPanel.HideCardListPanel();
        base.Hide();
    }

    public override void OnInputBack()
    {
        // The page is closed first, and then the sub-list cards are cleared.
        ClosePage();
        cardListPanel.ClearItems();
    }

}
