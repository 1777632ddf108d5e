/*
 * Asks GiantScreenProxy for the previous page, using the lock id that the notification body
 * carries as a boxed int.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;	

namespace WelriRex
{		
	public class LoadCardGiantScreenPreviousPageCommand :SimpleCommand
	{		
		public override void Execute (INotification notification)
		{
			GiantScreenProxy proxy = (GiantScreenProxy)Facade.RetrieveProxy(GiantScreenProxy.NAME);
			int lockId = (int)notification.Body;
			proxy.LoadPreviousPage(lockId);
		}
	}
}
