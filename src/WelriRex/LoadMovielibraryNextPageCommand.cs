/*
 * Tells the registered MovieLibraryProxy to load its next page and ignores the notification body.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace WelriRex
{
	public class LoadMovielibraryNextPageCommand : SimpleCommand, ICommand, INotifier
	{
		public LoadMovielibraryNextPageCommand() : base()
		{
		}

		public override void Execute(INotification notification)
		{
			MovieLibraryProxy proxy = (MovieLibraryProxy)Facade.RetrieveProxy("MovieLibraryProxy");
			proxy.LoadNextPage();
		}
	}
}
