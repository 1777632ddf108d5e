/*
 * Asks the registered CategoryListProxy to load its category data; the notification body is not
 * read.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using WelriRex;

namespace WelriRex
{
	public class LoadCategoryListCommand : SimpleCommand, ICommand, INotifier
	{
		public LoadCategoryListCommand() : base()
		{
		}

		public override void Execute(INotification notification)
		{
			CategoryListProxy proxy = (CategoryListProxy)Facade.RetrieveProxy("CategoryListProxy");
			proxy.LoadCategoryData();
		}
	}
}
