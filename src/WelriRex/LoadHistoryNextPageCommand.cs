/*
 * Moves SubHistoryListProxy to its next page, reading the lock id from the body as an int; local
 * mode pages local videos instead of remote history.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace WelriRex
{
	public class LoadHistoryNextPageCommand : SimpleCommand, ICommand, INotifier
	{
		public LoadHistoryNextPageCommand() : base()
		{
		}

		public override void Execute(INotification notification)
		{
			SubHistoryListProxy proxy = (SubHistoryListProxy)Facade.RetrieveProxy("SubHistoryListProxy");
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
