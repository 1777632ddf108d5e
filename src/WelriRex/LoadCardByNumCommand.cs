/*
 * Passes the lock id and page number from the notification body to CardListProxy.LoadPageByNum.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;	
using UnityEngine;

namespace WelriRex
{
	/// <summary>
	/// Load Data by Num
	/// </summary>
	public class LoadCardByNumCommand : SimpleCommand
	{

		public override void Execute (INotification notification)
		{
			Debug.Log ("LoadCardByNumCommand.Execute()");
			CardListProxy proxy = (CardListProxy)Facade.RetrieveProxy(CardListProxy.NAME);

			// The body must be a ModelLockIdWithPage; a null body throws on the next line.
			ModelLockIdWithPage obj = (ModelLockIdWithPage)notification.Body;
			int pageNum=obj.pageNum;
			int lockId = obj.lockId;
			
			proxy.LoadPageByNum(lockId,pageNum);
		}

	}
}
