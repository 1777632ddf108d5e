/*
 * Loads the movie-library card page from the selection, video depot id and page number held by
 * MovieLibrarySelectProxy.Instance. The body is cast to CategoryInfo but its values are not used,
 * and in local mode nothing loads.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace WelriRex
{
	public class LoadMovieLibraryCardList : SimpleCommand, ICommand, INotifier
	{
		public LoadMovieLibraryCardList() : base()
		{
		}

		public override void Execute(INotification notification)
		{
			CategoryListProxy.CategoryInfo obj = (CategoryListProxy.CategoryInfo)notification.Body;
			MovieLibraryProxy cardListProxy = (MovieLibraryProxy)Facade.RetrieveProxy("MovieLibraryProxy");
			if (GalnetixDataManager.useLocalCategory)
			{
			} else {
				cardListProxy.LoadCardData(MovieLibrarySelectProxy.Instance.CurrentSelectopions, MovieLibrarySelectProxy.Instance.CurrentSelectContentItemVO.data.videoDepotId, MovieLibrarySelectProxy.Instance.CurrentPageNum);
			}
		}
	}
}
