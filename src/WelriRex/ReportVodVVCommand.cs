/*
 * Reports a video view under a category name and hands it to GalnetixReportManager.ReportVodVV.
 * The name is the body's string when that is non-empty, otherwise one chosen from the first active
 * mode flag.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using WelriRex;

namespace WelriRex
{
	public class ReportVodVVCommand : SimpleCommand, ICommand, INotifier
	{
		public ReportVodVVCommand()
		{
		}

		public override void Execute(INotification notification)
		{
			string resultCategoryName = (string)notification.Body;
			// Flags are checked in a set order and only the first one set counts. Local, history
			// and live get constant labels, and 360 and cinema use their category's name. The
			// movie library uses the depot name from the cinema category, and album prefers the
			// cinema tab over the 360 tab.
			if (!string.IsNullOrEmpty(resultCategoryName))
			{
				resultCategoryName = (string)notification.Body;
			} else if (GalnetixDataManager.useLocalCategory)
			{
				resultCategoryName = "本地视频";
			}
			else if (GalnetixDataManager.useHistoryCategory)
			{
				resultCategoryName = "历史记录";
			}
			else if (GalnetixDataManager.usePano360Category)
			{
				if (GalnetixDataManager.currentPano360Category != null
					&& GalnetixDataManager.currentPano360Category.categoryInfo != null)
				{
					resultCategoryName = GalnetixDataManager.currentPano360Category.categoryInfo.name;
				}
			}
			else if (GalnetixDataManager.useCinemaCategory)
			{
				if (GalnetixDataManager.currentCinemaCategory != null
					&& GalnetixDataManager.currentCinemaCategory.categoryInfo != null)
				{
					resultCategoryName = GalnetixDataManager.currentCinemaCategory.categoryInfo.name;
				}
			}
			else if (GalnetixDataManager.useMovieLibraryCategory)
			{
				if (GalnetixDataManager.currentCinemaCategory != null
				    && GalnetixDataManager.currentCinemaCategory.categoryInfo != null)
				{
					resultCategoryName = GalnetixDataManager.currentCinemaCategory.categoryInfo.data.videoDepotName;
				}
			}
			else if (GalnetixDataManager.useLiveCategory)
			{
				resultCategoryName = "直播";
			}
			else if (GalnetixDataManager.useAlbumCategory)
			{
				if (GalnetixDataManager.useTabCinema
					&& GalnetixDataManager.currentCinemaCategory != null
					&& GalnetixDataManager.currentCinemaCategory.categoryInfo != null)
				{
					resultCategoryName = GalnetixDataManager.currentCinemaCategory.categoryInfo.name;
				}
				else if (GalnetixDataManager.useTabPano360
						 && GalnetixDataManager.currentPano360Category != null
						 && GalnetixDataManager.currentPano360Category.categoryInfo != null)
				{
					resultCategoryName = GalnetixDataManager.currentPano360Category.categoryInfo.name;
				}
			}
			else
			{
				// Reached only when none of the listed flags is set; a constant label for an
				// unknown category is used.
				resultCategoryName = "未知新分类";
			}
			// The name can still be null or empty here when the chosen branch found no category,
			// and it is reported anyway.
			GalnetixReportManager.ReportVodVV(resultCategoryName);

		}

	}
}
