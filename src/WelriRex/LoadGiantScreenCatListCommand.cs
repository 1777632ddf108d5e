/*
 * Asks the registered GiantScreenCatProxy to load its category data and ignores the notification
 * body.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using WelriRex;

namespace WelriRex
{
	public class LoadGiantScreenCatListCommand : SimpleCommand, ICommand, INotifier
	{
		public LoadGiantScreenCatListCommand() : base()
		{
		}

		public override void Execute(INotification notification)
		{
			GiantScreenCatProxy proxy = (GiantScreenCatProxy)Facade.RetrieveProxy("GiantScreenCatProxy");
			proxy.LoadCategoryData();
		}
	}
}
