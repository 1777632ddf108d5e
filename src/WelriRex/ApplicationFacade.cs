/*
 * Singleton PureMVC facade. The first read of Instance constructs it, and the base Facade
 * initialisation calls InitializeController, which maps each notification name to the command type
 * that handles it. Startup sends APP_START, which runs AppStartCommand. Instance returns IFacade,
 * so a caller must cast it to ApplicationFacade before calling Startup.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace WelriRex
{
    public class ApplicationFacade : Facade
    {
        private static ApplicationFacade m_instance;
        /// <summary>
        /// 实例
        /// </summary>
        public static IFacade Instance
        {
            get
            {
                if (m_instance == null)
                {
                    // The outer null check avoids taking the lock on every read. The inner check
                    // stops two threads that both saw null from creating two instances.
                    lock (typeof(ApplicationFacade))
                    {
                        if (m_instance == null)
                        {
                            m_instance = new ApplicationFacade();
                        }
                    }
                }
                return m_instance;
            }
        }
        /// <summary>
        /// Because the constructor is protected, outside code must go through Instance to get the
        /// facade.
        /// </summary>
        protected ApplicationFacade()
        { }
        /// <summary>
        /// 程序启动
        /// </summary>
        public void Startup()
        {
            this.SendNotification("APP_START");
        }
        protected override void InitializeController()
        {
            base.InitializeController();
            // Notification names are plain strings. A notification sent under any other spelling
            // finds no command and does nothing, so senders must use exactly these names.
            RegisterCommand("APP_START", typeof(AppStartCommand));
            RegisterCommand("LOAD_CATEGORY_LIST", typeof(LoadCategoryListCommand));
            RegisterCommand("LOAD_CARD_LIST", typeof(LoadCardListCommand));
            RegisterCommand("LOAD_HISTORY_CARD_LIST", typeof(LoadHistoryListCommand));
            RegisterCommand("LOAD_HISTORY_NEXT_PAGE", typeof(LoadHistoryNextPageCommand));
            RegisterCommand("LOAD_HISTORY_PREVIOUS_PAGE", typeof(LoadHistoryPreviousPageCommand));
            RegisterCommand("LOAD_CARD_NEXT_PAGE", typeof(LoadCardNextPageCommand));
            RegisterCommand("LOAD_CARD_PREVIOUS_PAGE", typeof(LoadCardPreviousPageCommand));
            RegisterCommand("LOAD_CARD_BY_NUM", typeof(LoadCardByNumCommand));
            RegisterCommand("LOAD_CARDCATEGIANT_PREVIOUS_PAGE", typeof(LoadCardGiantScreenPreviousPageCommand));
            RegisterCommand("LOAD_CARDCATEGIANT_NEXT_PAGE", typeof(LoadGiantScreenCardNextPageCommand));
            RegisterCommand("LOAD_CATE_GIANTSCREEN_LIST", typeof(LoadCardGiantScreenListCommand));
            RegisterCommand("LOAD_CATEGIANTSCREENCAT_LIST", typeof(LoadGiantScreenCatListCommand));
            RegisterCommand("LOAD_CATE_MOVIELIBRARY_LIST", typeof(LoadMovieLibraryCardList));
            RegisterCommand("LOAD_CARD_MOVIELIBRARY_NEXT_PAGE", typeof(LoadMovielibraryNextPageCommand));
            RegisterCommand("LOAD_CARD_MOVIELIBRARY_PREVIOUS_PAGE", typeof(LoadMovieLibraryPreviousPageCommand));
            RegisterCommand("REPORT_VODVV", typeof(ReportVodVVCommand));
            RegisterCommand("INIT_APP_WITH_INTENT", typeof(HandleInitIntentCommand));
        }
    }
}
