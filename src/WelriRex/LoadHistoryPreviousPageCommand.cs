/*
 * Moves SubHistoryListProxy back one page. The body must be the lock id as an int, and the
 * local-mode flag decides between the local cache and remote history.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace WelriRex
{
	//load the previous page of cards
	public class LoadHistoryPreviousPageCommand : SimpleCommand, ICommand, INotifier
	{
		public LoadHistoryPreviousPageCommand() : base()
		{
		}

		public override void Execute(INotification notification)
		{
			SubHistoryListProxy proxy = (SubHistoryListProxy)Facade.RetrieveProxy("SubHistoryListProxy");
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
