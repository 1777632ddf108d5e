/*
 * Loads giant-screen card data for the category in the notification body, unless the local
 * category is in use, in which case nothing is loaded.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;


namespace WelriRex
{
	public class LoadCardGiantScreenListCommand :  SimpleCommand
	{
		public override void Execute (INotification notification)
		{
			GiantScreenCatProxy.CategoryInfo catInfo = (GiantScreenCatProxy.CategoryInfo)notification.Body;
			GiantScreenProxy proxy = (GiantScreenProxy)Facade.RetrieveProxy(GiantScreenProxy.NAME);

			if(GalnetixDataManager.useLocalCategory)
			{
			}
			else
			{
				proxy.LoadCardData(catInfo.LockId,catInfo.GetCategoryPn());
			}

			
		}
	}
}
