/*
 * Handles a next-page request whose body is the lock id as an int, paging the local cache in local
 * mode and the remote category otherwise.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace WelriRex
{
	public class LoadCardNextPageCommand : SimpleCommand, ICommand, INotifier
	{
		public LoadCardNextPageCommand() : base()
		{
		}

		public override void Execute(INotification notification)
		{
			CardListProxy proxy = (CardListProxy)Facade.RetrieveProxy("CardListProxy");
			var nextPageLockId = (int)notification.Body;
			if (GalnetixDataManager.useLocalCategory)
			{
				proxy.LoadLocalNextPage(nextPageLockId);
			} else {
				proxy.LoadNextPage(nextPageLockId);
			}
		}

	}
}
