/*
 * Serializable per-category paging state: the category item, the index of the first chosen card,
 * the total and per-page counts written by the card proxies, and page counts derived from them.
 * The current page is not a field but a PlayerPrefs entry keyed by the category id, so it lasts
 * across restarts and is shared by every instance for the same category.
 */
using System;
using UnityEngine;

namespace WelriRex
{
	/// <summary>
	/// 用于存储服务器与我们交互的分类
	/// </summary>
	[Serializable]
	public class CurrentCategoryInfo 
	{
		public ContentItemVO data;
		//首个调用的序值
		public int firstIndex;
		//存储所有Banner录像回放，360度，模版消息总数
		public int TotalVideoCount;
		//每页显示个数
		public int ItemCount;
		//保存历史记录页码
		public int CurrentHistoryOrLocalPageNum;


		public CurrentCategoryInfo() { } 
		public CurrentCategoryInfo(ContentItemVO data)
		{
			this.data = data;
		}
		public ContentItemVO categoryInfo
		{
			get
			{
				return data;
			}
		}

		/// <summary>
		/// Absolute card index: (page − 1) × page size + firstIndex, where page size is 6, 5, 12 or
		/// 6 by mode, and the index is 0 when none of these modes is on. The page is read from the
		/// active category, not this instance, and the setter discards values. Example: history
		/// page 3, firstIndex 2 → 26.
		/// </summary>
		public int currentIndex
		{
			get
			{
				int index = 0;
				if (GalnetixDataManager.usePano360Category)
				{
					index = (GalnetixDataManager.currentActiveCategory.CurrentPageNum - 1) * 6 + firstIndex;
				}
				else if (GalnetixDataManager.useCinemaCategory)
				{
					index = (GalnetixDataManager.currentActiveCategory.CurrentPageNum - 1) * 5 + firstIndex;
				}
				else if (GalnetixDataManager.useHistoryCategory)
				{
					index = (GalnetixDataManager.currentActiveCategory.CurrentPageNum - 1) * 12 + firstIndex;
				}
				else if (GalnetixDataManager.useAlbumCategory)
				{
					index = (GalnetixDataManager.currentActiveCategory.CurrentPageNum - 1) * 6 + firstIndex;
				}
				return index;
			}
			set { }
		}

		public int CurrentPageNum
		{
			get
			{
				if (data == null)
				{
					Debug.LogError("CardListProxy.CurrentPageNum.data为空");
					return 1;
				}
				var pageNum = PlayerPrefs.GetInt(data.CategoryId.ToString());
				// An unset key reads as 0 and is reported as page 1.
				return pageNum == 0 ? 1 : pageNum;
			}
			set
			{
				if (data == null)
				{
					Debug.LogError("CardListProxy.CurrentPageNum.data为空");
					return;
				}
				PlayerPrefs.SetInt(data.CategoryId.ToString(), value);
			}
		}

		public int TotalPageCount
		{
			get {
				// Ceiling division: 14 videos → (14 + 5) / 6 = 3 pages.
				return (TotalVideoCount + CardListProxy.ITEM_COUNT_PER_PAGE - 1) / CardListProxy.ITEM_COUNT_PER_PAGE;
			}
		}
		//历史记录专用
		public int TotalHistoryOrLocalPageCount
		{
			get {
				return (TotalVideoCount + CardListProxy.HISTORY_OR_LOCAL_COUNT_PER_PAGE - 1) / CardListProxy.HISTORY_OR_LOCAL_COUNT_PER_PAGE;
			}
	    }
	    //专用巨屏调用后台
	    public int TotalGiantPageCount
	    {
	        get
	        {
	            return (TotalVideoCount + 5 - 1) / 5;
	        }
	    }
	}

	public class ModelLockIdWithPage
	{
		public int lockId;
		public int pageNum;
		public ModelLockIdWithPage(int lockId, int pageNum)
		{
			this.lockId = lockId;
			this.pageNum = pageNum;
		}
	}
}
