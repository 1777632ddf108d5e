/*
 * Passes the int lock id from the notification body to the registered GiantScreenProxy so it loads
 * its next page.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace WelriRex
{
	public class LoadGiantScreenCardNextPageCommand : SimpleCommand, ICommand, INotifier
	{
		public LoadGiantScreenCardNextPageCommand() : base()
		{
		}

		public override void Execute(INotification notification)
		{
			GiantScreenProxy proxy = (GiantScreenProxy)Facade.RetrieveProxy("GiantScreenProxy");
			var lockId = (int)notification.Body;
			proxy.LoadNextPage(lockId);
		}
	}
}
