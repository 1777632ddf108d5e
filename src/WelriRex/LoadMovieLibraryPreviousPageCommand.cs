/*
 * Tells the registered MovieLibraryProxy to load its previous page; no lock id or body is passed
 * along.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace WelriRex
{
	//load the previous page of cards
	public class LoadMovieLibraryPreviousPageCommand : SimpleCommand, ICommand, INotifier
	{
		public LoadMovieLibraryPreviousPageCommand() : base()
		{
		}

		public override void Execute(INotification notification)
		{
			MovieLibraryProxy proxy = (MovieLibraryProxy)Facade.RetrieveProxy("MovieLibraryProxy");
			proxy.LoadPreviousPage();
		}
	}
}
