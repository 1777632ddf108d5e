/*
 * Starts loading the card list for the category in the notification body: local mode reads the
 * device's local videos, and other modes load the remote page that GetCategoryPn returns, tagged
 * with the body's LockId.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace WelriRex
{
	public class LoadCardListCommand : SimpleCommand, ICommand, INotifier
	{
		public LoadCardListCommand() : base()
		{
		}

		public override void Execute(INotification notification)
		{
			CategoryListProxy.CategoryInfo obj = (CategoryListProxy.CategoryInfo)notification.Body;
			CardListProxy cardListProxy = (CardListProxy)Facade.RetrieveProxy("CardListProxy");
			GiantScreenProxy proxy = (GiantScreenProxy)Facade.RetrieveProxy("GiantScreenProxy");
			if (GalnetixDataManager.useLocalCategory)
			{
				cardListProxy.LoadLocalData(obj.LockId);
			} else {
                cardListProxy.LoadCardData(obj.LockId, obj.GetCategoryPn());
			}
		}
	}
}
