/*
 * Builds the app's UI: when PanelResQueMgr reports that its resources are not yet initialised, it
 * instantiates each panel prefab through ResManager, finds the panel component in the new object
 * and registers a PureMVC mediator that wraps it. Some prefabs are instantiated more than once
 * (CardPanel three times, QuickFlipPanel four times), and the copies are told apart by GameObject
 * name and mediator name. Some registrations depend on state set earlier in the same block, such
 * as the static sublist panel. Whether or not the block ran, the command then sends
 * HIDE_CONTROL_PLAY and shows PageEnterApp.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace WelriRex
{
	/// <summary>
	/// Creates all Mediators.
	/// </summary>
	public class ViewPrepCommand : SimpleCommand
	{
		
		

		public override void Execute (INotification notification)
		{

				// Panels are created only while resInited is false; otherwise the command skips
				// straight to the two steps after the block.
				if (!SingletonMono<PanelResQueMgr>.Instance.resInited) {
					
				// The loaded asset is cast with as, so a missing prefab gives null and Instantiate
				// throws; every panel below follows this same load, instantiate and find pattern.
				GameObject cardPanelHomeGO = GameObject.Instantiate(ResManager.Load("UI/CardPanel") as GameObject) as GameObject;
				// The three CardPanel copies share one prefab. The GameObject name and the
				// mediator name (HOME, LIVE, SUBLIST) are what keep them apart, and PureMVC looks
				// mediators up by that name.
				cardPanelHomeGO.name="CardPanel_home";
				CardListPanel cardPanelHome = cardPanelHomeGO.GetComponentInChildren<CardListPanel>();
				Facade.RegisterMediator(new CardListMediator(cardPanelHome,"CardListMediator_HOME"));
				
				GameObject cardPanelLiveGO = GameObject.Instantiate(ResManager.Load("UI/CardPanel") as GameObject) as GameObject;
				cardPanelLiveGO.name="CardPanel_live";
				CardListPanel cardPanelLive = cardPanelLiveGO.GetComponentInChildren<CardListPanel>();
				Facade.RegisterMediator(new CardListMediator(cardPanelLive,"CardListMediator_LIVE"));
				
				GameObject cardPanelSublistGO = GameObject.Instantiate(ResManager.Load("UI/CardPanel") as GameObject) as GameObject;
				cardPanelSublistGO.name="CardPanel_sublist";
				CardListPanel cardPanelSublist = cardPanelSublistGO.GetComponentInChildren<CardListPanel>();
				Facade.RegisterMediator(new CardListMediator(cardPanelSublist,"CardListMediator_SUBLIST"));
				// The sublist panel is also stored in the static CardListPanel.subCardlistPanel,
				// which the AlbumMediator registration below reads, so this assignment has to come
				// first.
				CardListPanel.subCardlistPanel = cardPanelSublist;
				
				//SubCardlist 面板复用历史界面 
				GameObject subHistoryListGO = GameObject.Instantiate(ResManager.Load("UI/SubHistoryListPanel") as GameObject) as GameObject;
				
				// The local subHistoryPanel goes to SubHistoryListMediator, while
				// LocalHistoryListMediator below takes the static SubHistoryListPanel.instance
				// instead.
				SubHistoryListPanel subHistoryPanel = subHistoryListGO.GetComponentInChildren<SubHistoryListPanel>();
				Facade.RegisterMediator(new SubHistoryListMediator(subHistoryPanel,"SubHistoryListMediator"));
				
				//SubCardlist 面板复用 相簿信息栏面板
				GameObject SubAlbumPanelGO = GameObject.Instantiate(ResManager.Load("UI/SubAlbumPanel") as GameObject) as GameObject;
				SubAlbumPanel SubAlbumPanel = SubAlbumPanelGO.GetComponentInChildren<SubAlbumPanel>();
				// AlbumMediator gets two panels: the shared sublist card panel and the album info
				// bar.
				Facade.RegisterMediator(new AlbumMediator(CardListPanel.subCardlistPanel,SubAlbumPanel));
				
				//SubCardlist 面板复用 本地播放信息栏面板
				GameObject SubLocalHistoryPanelGO = GameObject.Instantiate(ResManager.Load("UI/SubLocalHistoryPanel") as GameObject) as GameObject;
				SubLocalHistoryPanel SubLocalHistoryPanel = SubLocalHistoryPanelGO.GetComponentInChildren<SubLocalHistoryPanel>();
				// LocalHistoryListMediator pairs the static history list panel with the
				// local-history info bar.
				Facade.RegisterMediator(new LocalHistoryListMediator(SubHistoryListPanel.instance,SubLocalHistoryPanel));
				
				GameObject loginPanelGO = GameObject.Instantiate(ResManager.Load("UI/LoginPanel") as GameObject) as GameObject;
				LoginPanel loginPanel = loginPanelGO.GetComponentInChildren<LoginPanel>();
				Facade.RegisterMediator(new LoginMediator(loginPanel));
				
				GameObject giantScreenCatPanelGO = GameObject.Instantiate(ResManager.Load("UI/GiantScreenCatPanel") as GameObject) as GameObject;
				// The giant-screen category panel uses the CategoryListPanel component, the same
				// type as the CategoryPanel prefab further down.
				CategoryListPanel giantScreenCatPanel =  giantScreenCatPanelGO.GetComponentInChildren<CategoryListPanel>();
				Facade.RegisterMediator(new GiantScreenCatMediator(giantScreenCatPanel));
				
				GameObject movieLibraryCatPanelGO = GameObject.Instantiate(ResManager.Load("UI/MovieLibraryCatPanel") as GameObject) as GameObject;
				MovieLibraryCatPanel movieLibraryCatPanel =  movieLibraryCatPanelGO.GetComponentInChildren<MovieLibraryCatPanel>();
				Facade.RegisterMediator(new MovieLibraryCatMediator(movieLibraryCatPanel));
				
				GameObject searchResultPanelGO = GameObject.Instantiate(ResManager.Load("UI/SearchResultPanel") as GameObject) as GameObject;
				SearchResultPanel searchResultPanel =  searchResultPanelGO.GetComponentInChildren<SearchResultPanel>();
				Facade.RegisterMediator(new SearchResultMediator(searchResultPanel,"SearchResultMediator"));
				
				GameObject tabPanelGO = GameObject.Instantiate(ResManager.Load("UI/TabPanel") as GameObject) as GameObject;
				TabPanel tabPanel =  tabPanelGO.GetComponentInChildren<TabPanel>();
				Facade.RegisterMediator(new TabListMediator(tabPanel));
				
				GameObject waitingRoomPanelGO = GameObject.Instantiate(ResManager.Load("UI/WaitingRoomPanel") as GameObject) as GameObject;
				WaitingRoomPanel waitingRoomPanel =  waitingRoomPanelGO.GetComponentInChildren<WaitingRoomPanel>();
				Facade.RegisterMediator(new WaitingRoomPanelMediator(waitingRoomPanel));

				GameObject trySeeMessToatPanelGO = GameObject.Instantiate(ResManager.Load("UI/TrySeeMessToatPanel") as GameObject) as GameObject;
				// This panel and the gaze circle use GetComponent rather than
				// GetComponentInChildren, so the component has to sit on the prefab root, not on a
				// child.
				TrySeeMessToatPanel trySeeMessToatPanel =  trySeeMessToatPanelGO.GetComponent<TrySeeMessToatPanel>();
				Facade.RegisterMediator(new TrySeeMessToatMediator(trySeeMessToatPanel));

				GameObject categoryPanelGO = GameObject.Instantiate(ResManager.Load("UI/CategoryPanel") as GameObject) as GameObject;
				CategoryListPanel categoryListPanel =  categoryPanelGO.GetComponentInChildren<CategoryListPanel>();
				// The category panel is hidden before its mediator is registered.
				categoryListPanel.HideView();
				Facade.RegisterMediator(new CategoryListMediator(categoryListPanel));

				GameObject VideoControlPlayPanelGO = GameObject.Instantiate(ResManager.Load("UI/VideoControlPlayPanel") as GameObject) as GameObject;
				VideoControlPlayPanel videoControlPlayPanel = VideoControlPlayPanelGO.GetComponentInChildren<VideoControlPlayPanel>();
				// Setting name on the component renames the GameObject it sits on, which may be a
				// child of the instantiated root.
				videoControlPlayPanel.name = "VideoControlPlayPanel";
				Facade.RegisterMediator(new VideoControlPanelMediator(videoControlPlayPanel));

				GameObject playVideoPanelGO = GameObject.Instantiate(ResManager.Load("UI/PlayVideoPanel") as GameObject) as GameObject;
				PlayVideoPanel playVideoPanel = playVideoPanelGO.GetComponentInChildren<PlayVideoPanel>();
				Facade.RegisterMediator(new PlayVideoMediator(playVideoPanel));

				// The BGM panel and its mediator exist only when the platform config asks for the
				// feature; on other platforms no BGMSwitchMediator is registered.
				if(PlatformManager.instance.Config().NeedFeatureBgm())
				{
					GameObject bGMSwitchPanelGO = GameObject.Instantiate(ResManager.Load("UI/BGMSwitchPanel") as GameObject) as GameObject;
					BGMSwitchPanel bGMSwitchPanel = bGMSwitchPanelGO.GetComponentInChildren<BGMSwitchPanel>();
					Facade.RegisterMediator(new BGMSwitchMediator(bGMSwitchPanel));
				}
				
				GameObject userProfilePanelGO = GameObject.Instantiate(ResManager.Load("UI/UserProfilePanel") as GameObject) as GameObject;
				UserProfilePanel userProfilePanel = userProfilePanelGO.GetComponentInChildren<UserProfilePanel>();
				Facade.RegisterMediator(new UserProfileMediator(userProfilePanel));
				
				GameObject localAndHistoryPanelGO = GameObject.Instantiate(ResManager.Load("UI/LocalHistoryPanel") as GameObject) as GameObject;
				LocalAndHistoryPanel localAndHistoryPanel = localAndHistoryPanelGO.GetComponentInChildren<LocalAndHistoryPanel>();
				Facade.RegisterMediator(new LocalAndHistoryMediator(localAndHistoryPanel));

				GameObject searchPanelGO = GameObject.Instantiate(ResManager.Load("UI/SearchPanel") as GameObject) as GameObject;
				SearchPanel searchPanel = searchPanelGO.GetComponentInChildren<SearchPanel>();
				Facade.RegisterMediator(new SearchMediator(searchPanel));

				GameObject empityPanelGO = GameObject.Instantiate(ResManager.Load("UI/EmpityPanel") as GameObject) as GameObject;
				EmpityPanel empityPanel = empityPanelGO.GetComponentInChildren<EmpityPanel>();
				Facade.RegisterMediator(new EmpityPanelMediator(empityPanel));

				GameObject giantScreenPanelHomeGO = GameObject.Instantiate(ResManager.Load("UI/GiantScreenPanel") as GameObject) as GameObject;
				giantScreenPanelHomeGO.name="GiantScreen_home";
				GiantScreenPanel giantScreenPanelHome = giantScreenPanelHomeGO.GetComponentInChildren<GiantScreenPanel>();
				// GiantScreenMediator_HOME is the name that the cinema quick flip mediator below
				// is given as its third argument.
				Facade.RegisterMediator(new GiantScreenMediator(giantScreenPanelHome,"GiantScreenMediator_HOME"));

				GameObject VideoSelectionPanelGO = GameObject.Instantiate(ResManager.Load("UI/VideoSelectionPanel") as GameObject) as GameObject;
				VideoSelectionPanel VideoSelectionPanel = VideoSelectionPanelGO.GetComponentInChildren<VideoSelectionPanel>();
				Facade.RegisterMediator(new VideoSelectionMediator(VideoSelectionPanel));

				GameObject VideoRecommendPanelGO = GameObject.Instantiate(ResManager.Load("UI/VideoRecommendPanel") as GameObject) as GameObject;
				VideoRecommendPanel VideoRecommendPanel = VideoRecommendPanelGO.GetComponentInChildren<VideoRecommendPanel>();
				Facade.RegisterMediator(new VideoRecommendMediator(VideoRecommendPanel));

				GameObject quickFlipPanelGO360 = GameObject.Instantiate(ResManager.Load("UI/QuickFlipPanel") as GameObject) as GameObject;
				quickFlipPanelGO360.name="QuickFlipPanel_pano360";
				QuickFlipPanel quickFlipPanel360 = quickFlipPanelGO360.GetComponentInChildren<QuickFlipPanel>();

				// Each QuickFlipMediator gets its own name plus a third argument that equals a
				// mediator name registered in this block (GiantScreenMediator_HOME,
				// MovieLibraryMediator, SearchResultMediator); the pano360 copy gets an empty
				// string.
				Facade.RegisterMediator(new QuickFlipMediator(quickFlipPanel360,"QuickFlipMediator",string.Empty));

				GameObject quickFlipPanelGOCinema = GameObject.Instantiate(ResManager.Load("UI/QuickFlipPanel") as GameObject) as GameObject;
				quickFlipPanelGOCinema.name="QuickFlipPanel_cinema";
				QuickFlipPanel quickFlipPanelCinema = quickFlipPanelGOCinema.GetComponentInChildren<QuickFlipPanel>();
				Facade.RegisterMediator(new QuickFlipMediator(quickFlipPanelCinema,"QuickFlipMediator_CINEMA","GiantScreenMediator_HOME"));

				GameObject quickFlipPanelGOMovieLib = GameObject.Instantiate(ResManager.Load("UI/QuickFlipPanel") as GameObject) as GameObject;
				quickFlipPanelGOCinema.name="QuickFlipProfile_MovieLibrary";
				QuickFlipPanel quickFlipPanelMovieLib = quickFlipPanelGOMovieLib.GetComponentInChildren<QuickFlipPanel>();
				Facade.RegisterMediator(new QuickFlipMediator(quickFlipPanelMovieLib,"QuickFlipMediator_MOVIELIBRARY","MovieLibraryMediator"));

				GameObject quickFlipPanelGOSearchResult = GameObject.Instantiate(ResManager.Load("UI/QuickFlipPanel") as GameObject) as GameObject;
				quickFlipPanelGOCinema.name="QuickFlipProfile_SearchResult";
				QuickFlipPanel quickFlipPanelSearch = quickFlipPanelGOSearchResult.GetComponentInChildren<QuickFlipPanel>();
				Facade.RegisterMediator(new QuickFlipMediator(quickFlipPanelSearch,"QuickFlipMediator_SEARCHRESULT","SearchResultMediator"));
				
				GameObject movieLibraryPanelGO = GameObject.Instantiate(ResManager.Load("UI/MovieLibraryPanel") as GameObject) as GameObject;
				movieLibraryPanelGO.name="MovieLibraryPanel";
				MovieLibraryPanel movieLibraryPanel = movieLibraryPanelGO.GetComponentInChildren<MovieLibraryPanel>();
				// This mediator name is the same string passed to the movie-library
				// QuickFlipMediator above.
				Facade.RegisterMediator(new MovieLibraryMediator(movieLibraryPanel,"MovieLibraryMediator"));				

				GameObject livePanelGO = GameObject.Instantiate(ResManager.Load("UI/LiveCardPanel") as GameObject) as GameObject;
				livePanelGO.name="LivePanel";
				LivePanel livePanel = livePanelGO.GetComponentInChildren<LivePanel>();
				Facade.RegisterMediator(new LiveMediator(livePanel,"LiveMediator_HOME"));

				GameObject confirmWindow = GameObject.Instantiate(ResManager.Load("UI/TwoConfirmationPanel") as GameObject) as GameObject;
				confirmWindow.name="ConfirmToastPanel";
				TwoConfirmationPanel confirmToastPanel = confirmWindow.GetComponentInChildren<TwoConfirmationPanel>();
				// ConfirmToastMediator is registered under the name "Mediator", so it has to be
				// retrieved by exactly that name.
				Facade.RegisterMediator(new ConfirmToastMediator(confirmToastPanel,"Mediator"));

				GameObject LiveDetailsPanelGO = GameObject.Instantiate(ResManager.Load("UI/LiveDetailsPanel") as GameObject) as GameObject;
				LiveDetailsPanelGO.name="LiveDetailsPanel";
				LiveDetailsPanel LiveDetailsPanel = LiveDetailsPanelGO.GetComponentInChildren<LiveDetailsPanel>();
				Facade.RegisterMediator(new LiveDetailsMediator(LiveDetailsPanel,"LiveDetailsMediator"));

				GameObject LiveTidbitsPanelGO = GameObject.Instantiate(ResManager.Load("UI/LiveTidbitsPanel") as GameObject) as GameObject;
				LiveTidbitsPanelGO.name="LiveTidbitsPanel";
				LiveTidbitsPanel LiveTidbitsPanel = LiveTidbitsPanelGO.GetComponentInChildren<LiveTidbitsPanel>();
				Facade.RegisterMediator(new LiveTidbitsMediator(LiveTidbitsPanel,"LiveTidbitsMediator"));

				GameObject WonderfulClipsCountDownPanelGameObject = GameObject.Instantiate(ResManager.Load("UI/WonderfulClipsCountDownPanel") as GameObject) as GameObject;
				WonderfulClipsCountDownPanelGameObject.name="WonderfulClipsCountDownPanel";
				WonderfulClipsCountDownPanel wonderfulClipsCountDownPanel = WonderfulClipsCountDownPanelGameObject.GetComponentInChildren<WonderfulClipsCountDownPanel>();
				Facade.RegisterMediator(new WonderfulClipsCountDownMediator(wonderfulClipsCountDownPanel,"WonderfulClipsCountDownMediator"));

				GameObject ResumePlayPanelGameObject = GameObject.Instantiate(ResManager.Load("UI/ResumePlay") as GameObject) as GameObject;
				ResumePlayPanelGameObject.name="ResumePlayPanel";
				ResumePlayPanel ResumeWatchPanel = ResumePlayPanelGameObject.GetComponentInChildren<ResumePlayPanel>();
				Facade.RegisterMediator(new ResumePlayMediator(ResumeWatchPanel,"ResumePlayMediator"));

				// The gaze circle prefab is loaded from Screens/ rather than UI/.
				GameObject gazeCircleGameObject = GameObject.Instantiate(ResManager.Load("Screens/GazeCircle") as GameObject) as GameObject;
				gazeCircleGameObject.name="GazeCircle";
				GazeCirclePanel gazeCircle = gazeCircleGameObject.GetComponent<GazeCirclePanel>();
				Facade.RegisterMediator(new GazeCircleMediator(gazeCircle,"GazeCircleMediator"));

				GameObject LivePreviewPanelGameObject = GameObject.Instantiate(ResManager.Load("UI/LivePreviewPanel") as GameObject) as GameObject;
				LivePreviewPanelGameObject.name="LivePreviewPanel";
				// One LivePreviewPanel instance feeds five mediators. The count-down and info
				// panels are found by fixed child paths, and Transform.Find returns null when a
				// path is missing, so renaming those children in the prefab makes GetComponent
				// throw here.
				LivePreviewCountDownPanel LivePreviewCountDownPanel = LivePreviewPanelGameObject.transform.Find("Canvas/PosterPanel/CountDownPanel").GetComponent<LivePreviewCountDownPanel>();
				Facade.RegisterMediator(new LivePreviewCountDownMediator(LivePreviewCountDownPanel,"LivePreviewCountDownMediator"));
				LivePreviewInfoPanel LivePreviewInfoPanel = LivePreviewPanelGameObject.transform.Find("Canvas/PosterPanel/InfoPanel").GetComponent<LivePreviewInfoPanel>();
				Facade.RegisterMediator(new LivePreviewInfoMediator(LivePreviewInfoPanel,"LivePreviewInfoMediator"));
				// The poster, trailer and clips panels are found with GetComponentInChildren,
				// which returns the first match anywhere under the root.
				LivePreviewPosterPanel LivePreviewPosterPanel = LivePreviewPanelGameObject.GetComponentInChildren<LivePreviewPosterPanel>();
				Facade.RegisterMediator(new LivePreviewPosterMediator(LivePreviewPosterPanel,"LivePreviewPosterMediator"));
				LivePreviewTrailerPanel LivePreviewTrailerPanel = LivePreviewPanelGameObject.GetComponentInChildren<LivePreviewTrailerPanel>();
				Facade.RegisterMediator(new LivePreviewTrailerMediator(LivePreviewTrailerPanel,"LivePreviewTrailerMediator"));
				LivePreviewWonderfulClipsPanel LivePreviewWonderfulClipsPanel = LivePreviewPanelGameObject.GetComponentInChildren<LivePreviewWonderfulClipsPanel>();
				Facade.RegisterMediator(new LivePreviewWonderfulClipsMediator(LivePreviewWonderfulClipsPanel,"LivePreviewWonderfulClipsMediator"));

				}
				
				// These two steps run on every execution, whether or not the panels were just
				// created: the play controls are hidden first, then the entry page is shown.
				ApplicationFacade.Instance.SendNotification("HIDE_CONTROL_PLAY");

				WelriRexPage.ShowPage<PageEnterApp>();

		}

		


	}
}
