/*
 * Same dispatch as the card list load, but on SubHistoryListProxy: the body is a CategoryInfo,
 * local mode loads local videos, and otherwise the GetCategoryPn page is fetched with the body's
 * LockId.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace WelriRex
{
	public class LoadHistoryListCommand : SimpleCommand, ICommand, INotifier
	{
		public LoadHistoryListCommand() : base()
		{
		}

		public override void Execute(INotification notification)
		{
			CategoryListProxy.CategoryInfo obj = (CategoryListProxy.CategoryInfo)notification.Body;
			SubHistoryListProxy subHistoryListProxy = (SubHistoryListProxy)Facade.RetrieveProxy("SubHistoryListProxy");
			if (GalnetixDataManager.useLocalCategory)
			{
				subHistoryListProxy.LoadLocalData(obj.LockId);
			} else {
				subHistoryListProxy.LoadCardData(obj.LockId, obj.GetCategoryPn());
			}
		}
	}
}
