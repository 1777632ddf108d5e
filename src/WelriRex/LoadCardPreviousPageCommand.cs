/*
 * Handles a previous-page request for the card list. The body must be the lock id as an int; local
 * mode pages the cached local videos, and other modes reload the preceding remote page.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace WelriRex
{
	//load the previous page of cards
	public class LoadCardPreviousPageCommand : SimpleCommand, ICommand, INotifier
	{
		public LoadCardPreviousPageCommand() : base()
		{
		}

		public override void Execute(INotification notification)
		{
			CardListProxy proxy = (CardListProxy)Facade.RetrieveProxy("CardListProxy");
			GiantScreenProxy gproxy = (GiantScreenProxy)Facade.RetrieveProxy("GiantScreenProxy");
			var preLockId = (int)notification.Body;
			if (GalnetixDataManager.useLocalCategory)
			{
				proxy.LoadLocalPreviousPage(preLockId);
			} else {
				proxy.LoadPreviousPage(preLockId);
			}
		}

	}
}
