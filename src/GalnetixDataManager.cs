/*
 * Static, app-wide selection state for browsing: which content category is active, which tab it
 * belongs to, and the CurrentCategoryInfo held for each category. The SetUse… methods write
 * currentCategoryType. Only the PANO360, CINEMA and LIVE setters also write currentTabType, so
 * choosing history, album, local, movie library or search result keeps the previous tab. The use…
 * flags compare against these two fields, and currentActiveCategory walks those flags to return
 * the matching info object. Live and history infos are built lazily on first read; the other info
 * fields are plain and stay null until assigned elsewhere.
 */
using WelriRex;

public class GalnetixDataManager
{
    /// <summary>
    /// Values start at 0 and count up in declaration order, so ALBUM is 1 and SERACHRESULT is 7;
    /// any code that stores these as ints depends on that order.
    /// </summary>
    public enum CategoryType
    {
        PANO360 = 0,
        ALBUM,
        HISTORY,
        LOCAL,
        LIVE,
        CINEMA,
        MOVIELIBRARY,
        SERACHRESULT,
    }

    /// <summary>
    /// Both fields start at PANO360, so the pano category and tab count as active before any setter
    /// runs.
    /// </summary>
    public static CategoryType currentCategoryType = CategoryType.PANO360;
    /// <summary>
    /// Through the setters shown here, this field only ever becomes PANO360, CINEMA or LIVE,
    /// because those are the only setters that assign it.
    /// </summary>
    public static CategoryType currentTabType = CategoryType.PANO360;
    public static CurrentCategoryInfo currentPano360Category;
    public static CurrentCategoryInfo currentCinemaCategory;
    public static CurrentCategoryInfo currentAlbum;
    public static CurrentCategoryInfo currentLocalCategory;
    public static CurrentCategoryInfo currentMovieLibraryCategory;
    public static CurrentCategoryInfo currentSearchResultCategory;


    /// <summary>
    /// Reads through to the player manager on every access instead of keeping its own field, so it
    /// always reflects what that manager holds now.
    /// </summary>
    public static ContentItemVO currentVideo
    {
        get
        {
            return LorsaNex.LorsaNexManager.CurrentPlayVideo;
        }
    }

    public static bool useTabPano360
    {
        get
        {
            return currentTabType == CategoryType.PANO360;
        }
    }

    public static bool useTabCinema
    {
        get
        {
            return currentTabType == CategoryType.CINEMA;
        }
    }

    public static bool useTabeLive
    {
        get
        {
            return currentTabType == CategoryType.LIVE;
        }
    }

    public static bool usePano360Category
    {
        get
        {
            return currentCategoryType == CategoryType.PANO360;
        }
    }

    public static bool useHistoryCategory
    {
        get
        {
            return currentCategoryType == CategoryType.HISTORY;
        }
    }

    public static bool useCinemaCategory
    {
        get
        {
            return currentCategoryType == CategoryType.CINEMA;
        }
    }

    public static bool useLocalCategory
    {
        get
        {
            return currentCategoryType == CategoryType.LOCAL;
        }
    }
    public static bool useAlbumCategory
    {
        get
        {
            return currentCategoryType == CategoryType.ALBUM;
        }
    }

    public static bool useLiveCategory
    {
        get
        {
            return currentCategoryType == CategoryType.LIVE;
        }
    }

    public static bool useMovieLibraryCategory
    {
        get
        {
            return currentCategoryType == CategoryType.MOVIELIBRARY;
        }
    }
    public static bool useSearchResultCategory
    {
        get
        {
            return currentCategoryType == CategoryType.SERACHRESULT;
        }
    }

    /// <summary>
    /// Sets the tab as well, unlike SetUseHistoryCategory and the other setters that leave
    /// currentTabType untouched.
    /// </summary>
    public static void SetUsePano360Category()
    {
        currentCategoryType = CategoryType.PANO360;
        currentTabType = CategoryType.PANO360;
    }

    public static void SetUseCinemaCategory()
    {
        currentCategoryType = CategoryType.CINEMA;
        currentTabType = CategoryType.CINEMA;
    }

    /// <summary>
    /// Leaves currentTabType unchanged, so the useTab… flags still report the tab that was chosen
    /// before entering history.
    /// </summary>
    public static void SetUseHistoryCategory()
    {
        currentCategoryType = CategoryType.HISTORY;
    }

    public static void SetUseAlbumCategory()
    {
        currentCategoryType = CategoryType.ALBUM;
    }

    public static void SetUseLocalCategory()
    {
        currentCategoryType = CategoryType.LOCAL;
    }

    public static void SetUseLiveCategory()
    {
        currentCategoryType = CategoryType.LIVE;
        currentTabType = CategoryType.LIVE;
    }

    public static void SetMovieLibraryCategory()
    {
        currentCategoryType = CategoryType.MOVIELIBRARY;
    }

    public static void SetSearchResultCategory()
    {
        currentCategoryType = CategoryType.SERACHRESULT;
    }
    
    /// <summary>
    /// The checks run in a fixed order and the first match wins; ALBUM has no check of its own and
    /// falls through to currentAlbum as the default. Example: after SetSearchResultCategory every
    /// earlier check fails, so currentSearchResultCategory is returned, which is null if it was
    /// never assigned.
    /// </summary>
    public static CurrentCategoryInfo currentActiveCategory
    {
        get
        {
            if(useLiveCategory)
            {
                // This branch goes through a lazy property, so unlike most of the other branches
                // it cannot return null.
                return currentLiveCategory;
            }
            else if (usePano360Category)
            {
                return currentPano360Category;
            }
            else if (useHistoryCategory)
            {
                return currentHistoryCategory;
            }
            else if (useLocalCategory)
            {
                return currentLocalCategory;
            }
            
            else if (useCinemaCategory)
            {
                return currentCinemaCategory;
            }
            else if (useMovieLibraryCategory)
            {
                return currentMovieLibraryCategory;
            }
            else if (useSearchResultCategory)
            {
                return currentSearchResultCategory;
            }
            return currentAlbum;
        }
    }

    /// <summary>
    /// Backing field for the lazily built live category; once created it is reused for the rest of
    /// the run.
    /// </summary>
    private static CurrentCategoryInfo _LiveCategory;
    public static CurrentCategoryInfo currentLiveCategory
    {
        get
        {
            // Built only on first access: the id, name and type are fixed values written into a
            // fresh ContentItemVO before it is wrapped.
            if(_LiveCategory == null)
            {
                ContentItemVO contentVO = new ContentItemVO();
                contentVO.data = new ContentData();
                contentVO.data.id = "-503";
                contentVO.data.name = "直播";
                contentVO.type = 4;
                _LiveCategory = new CurrentCategoryInfo(contentVO);
            }
            return _LiveCategory;
        }
    }

    private static CurrentCategoryInfo _historyCategory;
    public static CurrentCategoryInfo currentHistoryCategory
    {
        get
        {
            // Same lazy pattern as the live category: one instance per run, created on the first
            // read of currentHistoryCategory, including a read through currentActiveCategory in
            // history mode.
            if (_historyCategory == null)
            {
                ContentItemVO contentVO = new ContentItemVO();
                contentVO.data = new ContentData();
                contentVO.data.id = "2004000998";
                contentVO.type = 4;
                contentVO.data.name = "历史记录";
                _historyCategory = new CurrentCategoryInfo(contentVO);
            }
            return _historyCategory;
        }
    }


    /// <summary>
    /// Plain static slot with no link to currentHistoryCategory; it stays null until other code
    /// sets it.
    /// </summary>
    public static ContentItemVO currentHistoryContentVO;
}
