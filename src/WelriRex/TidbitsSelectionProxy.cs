/*
 * Keeps the tidbits play list for a PureMVC view. The proxy Data list, read through
 * receiveContents, holds every loaded item, while Items holds the slice for the page on screen.
 * LoadTidbitsByPage asks CgiManager for items; its callback, UpdateTidbitsDataProxy, rebuilds the
 * list with the entry video appended last and fills Items with the first page. PlayNextCard and
 * PlayLastCard find the current video by videoID and send RELOAD_VIDEO or SHOW_RESUMEPLAY_PANEL
 * with a neighbour, wrapping at both ends. FlipUpdateData replaces Items with another page, and
 * views are told to redraw through REFRESH_SELECTION_TIDBITS.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WelriRex
{
    public class TidbitsSelectionProxy : PureMVC.Patterns.Proxy
    {
        public new const string NAME = "TidbitsSelectionProxy";
        /// <summary>
        /// Page size shared by the page count, the first-page fill and FlipUpdateData.
        /// </summary>
        public const int LIST_TIDBITS_PER_PAGE = 5;
        private string entryVideoID = string.Empty;
        public int CurrentPage;
        /// <summary>
        /// On load this is set to the server item count, which excludes the appended entry video;
        /// FlipUpdateData later sets it to the full list count.
        /// </summary>
        public int Total;
        /// <summary>
        /// Current page slice, kept separate from the Data list so paging never changes the play
        /// order that navigation walks.
        /// </summary>
        public IList<ContentItemVO> Items = new List<ContentItemVO>();
        public ContentItemVO ItemPositive;

        /// <summary>
        /// The list passed to the base becomes Data, which receiveContents casts back to IList, so
        /// Data must stay a list of ContentItemVO.
        /// </summary>
        public TidbitsSelectionProxy() : base(NAME, new List<ContentItemVO>())
        {
        }

        //幕后花絮的播放列表公用的列表页数
        public int TidbitsListPageCount
        {
            // Ceiling division by integer truncation: Total 5 gives 4/5+1 = 1, 6 gives 2 and 11
            // gives 3. Total 0 gives -1/5+1 = 1, because C# truncates toward zero.
            get { return ((Total - 1) / LIST_TIDBITS_PER_PAGE) + 1; }
        }

        public IList<ContentItemVO> receiveContents
        {
            get { return (IList<ContentItemVO>)Data; }
        }

        public void LoadTidbitsByPage(ContentItemVO content)
        {
            CgiManager.CallbackGetVideosOfCategory callback = (ResultContents result) =>
            {
                UpdateTidbitsDataProxy(result, content);
            };

            OnRequestError error = (string errorMsg) =>
            {
                Debug.LogError(errorMsg);
            };

            // Calls with arguments 1 and 100. The callback forwards the result and the entry item
            // to UpdateTidbitsDataProxy, and errors are only logged, which leaves the list
            // unchanged.
            SingletonMono<CgiManager>.Instance.LoadTidbitsSeriesByPage(content.data.tidbits, callback, error, 1, 100);
        }

        public void PlayNextCard(ContentItemVO currentItem, bool isResumePlay = false)
        {
            // Clears pastTime on the card being left before any notification is sent.
            currentItem.data.pastTime = 0;
            // A one-item list reloads the current item itself, and an empty list shows the resume
            // panel for it.
            if (receiveContents.Count == 1)
            {
                SendNotification("RELOAD_VIDEO", currentItem);
            }
            else if (receiveContents.Count == 0)
            {
                SendNotification("SHOW_RESUMEPLAY_PANEL", currentItem);
            }
            else
            {
                // Wraps around: with three items and the current one at index 2, index 0 is sent.
                // If the current videoID is not in the list, no video notification is sent.
                for (int i = 0; i < receiveContents.Count; ++i)
                {
                    if (currentItem.videoID == receiveContents[i].videoID)
                    {
                        //找到当前视频
                        if (i == receiveContents.Count - 1)
                        {
                            //到底了
                            if (isResumePlay)
                            {
                                SendNotification("SHOW_RESUMEPLAY_PANEL", receiveContents[0]);
                            }
                            else
                            {
                                SendNotification("RELOAD_VIDEO", receiveContents[0]);
                            }

                        }
                        else
                        {
                            if (isResumePlay)
                            {
                                SendNotification("SHOW_RESUMEPLAY_PANEL", receiveContents[i + 1]);
                            }
                            else
                            {
                                SendNotification("RELOAD_VIDEO", receiveContents[i + 1]);
                            }
                        }
                        break;
                    }
                }
            }
            // In resume mode only the panel is shown, so the selection list is not refreshed.
            if (!isResumePlay)
            {
                SendNotification("REFRESH_SELECTION_TIDBITS");
            }
        }

        public void PlayLastCard(ContentItemVO currentItem)
        {
            int currentPage = -1;
            if (receiveContents.Count == 0)
            {
                SendNotification("RELOAD_VIDEO", currentItem);
            }
            else
            {
                for (int i = 0; i < receiveContents.Count; ++i)
                {
                    // Moves backwards with wrap-around: from index 0 the last item is sent, so in
                    // a one-item list the same item is reloaded.
                    if (currentItem.videoID == receiveContents[i].videoID)
                    {
                        //找到当前视频
                        if (i == 0)
                        {
                            //第一个
                            SendNotification("RELOAD_VIDEO", receiveContents[receiveContents.Count - 1]);
                            currentPage = 1;
                        }
                        else
                        {
                            SendNotification("RELOAD_VIDEO", receiveContents[i - 1]);
                            currentPage = (i - 1) / LIST_TIDBITS_PER_PAGE;
                        }
                    }
                }
            }
            // Unlike PlayNextCard, the refresh is sent in every case, including when the current
            // item is not found.
            SendNotification("REFRESH_SELECTION_TIDBITS");
        }

        void InitReceiveContentsData(ResultContents result, ContentItemVO entryContentItemVO)
        {
            // The list is cleared and refilled only when the server returned items. In both cases
            // the entry item is appended last, so it is the final card, and moving back from index
            // 0 wraps to it.
            if (result.contents.Count > 0)
            {
                receiveContents.Clear();
                for (int i = 0; i < result.contents.Count; ++i)
                {
                    //暂时用这种方式区分花絮数据 防止混淆
                    result.contents[i].data.isTidbitsOfClient = true;
                    receiveContents.Add(result.contents[i]);
                }

                //给进入的视频增加幕后花絮标记 保证此视频返回上一个页面
                entryContentItemVO.data.isTidbitsOfClient = true;
            }
            receiveContents.Add(entryContentItemVO);

            // Neither this method nor FirstUpdateData clears Items, so callers must clear it
            // first, as UpdateTidbitsDataProxy does.
            FirstUpdateData();
        }

        public void UpdateTidbitsDataProxy(ResultContents result, ContentItemVO entryContentItemVO)
        {
            // On a missing or empty result the list becomes just the entry item and Items is left
            // empty. No refresh is sent and Total is unchanged, but navigation can still find the
            // current video.
            if (result.contents == null || result.contents.Count == 0)
            {
                // 获取幕后花絮失败，给出一个空列表，防止逻辑卡死
                Debug.Log("TidbitsSelectionProxy.UpdateCardData result.contents is null");
                Items.Clear();
                receiveContents.Clear();
                receiveContents.Add(entryContentItemVO);
                return;
            }

            Items.Clear();
            Total = result.contents.Count;
            InitReceiveContentsData(result, entryContentItemVO);
            SendNotification("REFRESH_SELECTION_TIDBITS");
        }

        private void FirstUpdateData()
        {
            // Takes at most LIST_TIDBITS_PER_PAGE items from the front: 7 items fill 5 slots, and
            // 3 items fill 3.
            if (receiveContents.Count > LIST_TIDBITS_PER_PAGE)
            {
                for (int i = 0; i < LIST_TIDBITS_PER_PAGE; ++i)
                {
                    Items.Add(receiveContents[i]);
                }
            }
            else
            {
                for (int i = 0; i < receiveContents.Count; ++i)
                {
                    Items.Add(receiveContents[i]);
                }
            }
        }

        public void FlipUpdateData(int page)
        {
            Items.Clear();
            CurrentPage = page;
            Total = receiveContents.Count;
            // Pages are 1-based: page 2 starts at index 5, so with 7 items it adds indexes 5 and
            // 6.
            int start = LIST_TIDBITS_PER_PAGE * (page - 1);
            // A page past the end leaves Items empty and returns without sending a refresh
            // notification.
            if (start >= receiveContents.Count)
            {
                return;
            }
            if (start + LIST_TIDBITS_PER_PAGE <= receiveContents.Count)
            {
                for (int i = start; i < start + LIST_TIDBITS_PER_PAGE; ++i)
                {
                    Items.Add(receiveContents[i]);
                }
            }
            else
            {
                for (int i = start; i < receiveContents.Count; ++i)
                {
                    Items.Add(receiveContents[i]);
                }
            }

            SendNotification("REFRESH_SELECTION_TIDBITS");
        }

        public void ClearData()
        {
            // Empties both lists but leaves Total and CurrentPage as they were.
            receiveContents.Clear();
            Items.Clear();
        }
    }
}
