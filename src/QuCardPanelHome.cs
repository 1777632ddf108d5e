/*
 * Loads one card-list prefab and instantiates it three times, giving each copy its own name and
 * its own CardListMediator under a separate key (HOME, LIVE, SUBLIST). Each copy is built after a
 * wait for the end of the previous frame. All three are then parented under PanelResQueMgr, and
 * completion is reported once.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuCardPanelHome : BaseQueMember
{
    public QuCardPanelHome()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/CardPanel";
    }

    protected override IEnumerator loadDone()
    {
        // All three copies come from the same loaded asset, so they start with identical
        // hierarchies; only the object name and the mediator key tell them apart.
        GameObject cardObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        cardObject.name = "CardPanel_home";
        CardListPanel cardPanel = cardObject.GetComponentInChildren<CardListPanel>();
        ApplicationFacade.Instance.RegisterMediator(new CardListMediator(cardPanel, "CardListMediator_HOME"));

        // Waiting for the end of the frame spreads the three instantiations and registrations over
        // separate frames instead of doing them all at once.
        yield return new WaitForEndOfFrame();

        GameObject liveCardObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        liveCardObject.name = "CardPanel_live";
        CardListPanel liveCardPanel = liveCardObject.GetComponentInChildren<CardListPanel>();
        ApplicationFacade.Instance.RegisterMediator(new CardListMediator(liveCardPanel, "CardListMediator_LIVE"));

        yield return new WaitForEndOfFrame();

        GameObject subCardlistObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        subCardlistObject.name = "CardPanel_sublist";
        CardListPanel subCardlistPanel = subCardlistObject.GetComponentInChildren<CardListPanel>();
        ApplicationFacade.Instance.RegisterMediator(new CardListMediator(subCardlistPanel, "CardListMediator_SUBLIST"));

        yield return new WaitForEndOfFrame();

        // Parenting waits until all three copies exist, and _onInitDone is called only after that.
        cardObject.transform.parent = PanelResQueMgr.Instance.transform;
        liveCardObject.transform.parent = PanelResQueMgr.Instance.transform;
        subCardlistObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);

        yield return null;
    }
}
