/*
 * Pages the home live list. Up to three live videos fill each of the first pages, and non-live
 * videos fill pages of six after them. LoadCardData first requests indexes 0 to 60 to learn the
 * total and live counts. Its callback then calls CacheData(1), which works out the index range for
 * that page and issues a second request. Later page turns change CurrentPage and repeat the same
 * CacheData path. The callback of each non-initial request overwrites StartIndex and EndIdex from
 * the reply and passes the contents to UpdateCardData. UpdateCardData picks out the live entries,
 * fills Items and sends REFRESH_LIVECARD_LIST.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

namespace WelriRex
{
    public class LiveProxy : Proxy, IProxy
    {
        public new const string NAME = "LiveProxy";

        public const int ITEM_COUNT_PER_PAGE = 6;                           //每页item数量
        public int CurrentPageNum = 1;
        /// <summary>
        /// Written by CurrentLivePageNum and read by CacheData, so CurrentLivePageNum has to run
        /// before any range is worked out.
        /// </summary>
        public int _CurrentLivePageNum = 0;                                 //当前页面直播总页数（16/11）  
        /// <summary>
        /// Cached by CurrentPageTotalNum. LoadNextPage reads it right after calling that method to
        /// clamp the page.
        /// </summary>
        private int _CurrentPageTotalNum = 0;                               //当前页面的总页数（16）
        /// <summary>
        /// CurrentDataTotal and CurrentLiveTotalNum are only refreshed in request callbacks, from
        /// result.total and result.liveNum.
        /// </summary>
        public int CurrentDataTotal = 0;                                    //当前总数据量（80）
        public int CurrentLiveTotalNum = 0;                                 //当前总直播视频数据量(11)
        private int _CurrentPagePl = 0;
        private ResultContents resultContents;                              //返回数据结构体
        IList<ContentItemVO> LocalContents = new List<ContentItemVO>();     //总数据(80)
        public IList<ContentItemVO> LiveContents = new List<ContentItemVO>();        //直播数据(11)
        public IList<ContentItemVO> CutOutContents = new List<ContentItemVO>(); //作为缓冲池,保证缓冲区始终有三个视频始终有非直播视频(剔除直播中视频)
        IList<IList<ContentItemVO>> CachePgeData = new List<IList<ContentItemVO>>();//暂存分页数据
        public int CurrentPage = 1;                                         //当前总页数

        /// <summary>
        /// StartIndex and EndIdex are the inclusive index range for the next request. CacheData
        /// sets them, and every reply then replaces them with result.start and result.end.
        /// </summary>
        private int StartIndex;
        private int EndIdex;
        private int PageEndIndex;

        #region 异步返回结果使用的变量
        public int CurrentDisplayNum;                                       //当前显示的数据量
        public IList<int> test = new List<int>();
        private int liveNum;                                                
        private int lastEnd;
        #endregion

        //刷新完毕
        private bool _loadDataBreak = true;

        public LiveProxy()
            : base(NAME, new List<ContentItemVO>())
        {
        }

        public IList<ContentItemVO> Items
        {
            get
            {
                return (IList<ContentItemVO>)Data;
            }
        }

        /// <summary>
        /// Live pages at 3 per page, rounded up. Example: 11 live gives 11 / 3 = 3, remainder 2, so
        /// 4 pages. With no live videos it is 0.
        /// </summary>
        public int CurrentLivePageNum() //计算当前数据总直播页数（11/3=3 !=0 +1 = 4）
        {
            if (CurrentLiveTotalNum > 0)
            {
                if (CurrentLiveTotalNum / 3 > 0)
                {
                    if (CurrentLiveTotalNum % 3 > 0)
                    {
                        _CurrentLivePageNum = CurrentLiveTotalNum / 3 + 1;
                    }
                    else
                    {
                        _CurrentLivePageNum = CurrentLiveTotalNum / 3;
                    }
                }
                else
                {
                    // One or two live videos still take a whole live page.
                    _CurrentLivePageNum = 1;
                }
            }
            else
            {
                _CurrentLivePageNum = 0;
            }
            return _CurrentLivePageNum;
        }

        /// <summary>
        /// Live pages of three plus non-live pages of six, each rounded up. For example, 80 total
        /// with 11 live gives 4 live pages and 69 non-live, which is 11 pages remainder 3, so 12
        /// pages. That makes 16 in all.
        /// </summary>
        public int CurrentPageTotalNum()    //计算当前数据总页数
        {
            if (CurrentLiveTotalNum > 0)
            {
                if (CurrentLiveTotalNum % 3 == 0)
                {
                    if ((CurrentDataTotal - CurrentLiveTotalNum) % 6 == 0)
                    {
                        _CurrentPageTotalNum = (CurrentLiveTotalNum / 3) + ((CurrentDataTotal - CurrentLiveTotalNum) / 6);
                    }
                    else
                    {
                        _CurrentPageTotalNum = (CurrentLiveTotalNum / 3) + ((CurrentDataTotal - CurrentLiveTotalNum) / 6) + 1;
                    }
                }
                else
                {
                    if ((CurrentDataTotal - CurrentLiveTotalNum) % 6 == 0)
                    {
                        _CurrentPageTotalNum = (CurrentLiveTotalNum / 3) + 1 + ((CurrentDataTotal - CurrentLiveTotalNum) / 6);
                    }
                    else
                    {
                        _CurrentPageTotalNum = (CurrentLiveTotalNum / 3) + 1 + ((CurrentDataTotal - CurrentLiveTotalNum) / 6) + 1;
                    }
                }
            }
            else
            {
                // With no live videos, this is just ceiling of total / 6. For example, 80 gives
                // 14.
                if (CurrentDataTotal % 6 > 0)
                {
                    _CurrentPageTotalNum = CurrentDataTotal / 6 + 1;
                }
                else
                {
                    _CurrentPageTotalNum = CurrentDataTotal / 6;
                }
            }
            return _CurrentPageTotalNum;
        }

        public void LoadNextPage()
        {
            // Moving past the last page clamps back to it, and the same page's range is still
            // requested again.
            CurrentPage++;
            if (CurrentPage > CurrentPageTotalNum())
            {
                CurrentPage = _CurrentPageTotalNum;//已为最后一页
            }
            CacheData(CurrentPage);
        }

        public void LoadPreviousPage()
        {
            CurrentPage--;
            if (CurrentPage < 1)
            {
                CurrentPage = 1;                  //已为第一页                                        
            }
            CacheData(CurrentPage);
        }


        private void CacheData(int currentPage)//pageNum第几页,根据当前页数来选择如何填充数据
        {
            CurrentLivePageNum();
            // Pages before the last live page take three items. With 11 live videos, page 2 covers
            // indexes 3 to 5.
            if (currentPage < _CurrentLivePageNum)
            {
                StartIndex = currentPage * 3 - 3;
                EndIdex = currentPage * 3 - 1;
            }
            else if (currentPage == _CurrentLivePageNum)
            {
                StartIndex = currentPage * 3 - 3;
                // The last live page holds the leftover live videos plus non-live ones. With 11
                // live videos, page 4 starts at 9 and ends at 9 + (6 - 2 - 1) = 12. When the live
                // count is a multiple of 3 it spans six indexes.
                EndIdex = StartIndex + (6 - CurrentLiveTotalNum % 3 - 1);
            }
            else if (_CurrentLivePageNum == 0)
            {
                StartIndex = currentPage * 6 - 6;
                EndIdex = currentPage * 6 - 1;
            }
            else
            {
                // Later pages step by six after the live items. With 11 live videos, page 5 gives
                // 30 - 6 - 11 = 13, so it covers 13 to 18 and follows page 4's end at 12.
                StartIndex = currentPage * 6 - 6 - ((CurrentLiveTotalNum / 3) * 3 + (CurrentLiveTotalNum % 3));
                EndIdex = StartIndex + 6 - 1;
            }
            lastEnd = EndIdex;
            LoadVideosByPage();
        }


        public bool LoadDataBreak
        {
            get
            {
                return _loadDataBreak;
            }
        }

        public void LoadCardData()
        {
            // The initial call fetches counts with a broad range. Its callback calls CacheData(1),
            // so page 1 takes two requests.
            LoadVideosByPage(true);
        }

        void UpdateCardData(IList<ContentItemVO> ContentsVO)
        {
            if (ContentsVO == null)
            {
                Debug.Log("CardListProxy.UpdateCardData result.contents is null");
                Items.Clear();
                SendNotification("REFRESH_LIVECARD_LIST");
                GalnetixToast.ShowEmptyData();
                return;
            }

            Items.Clear();
            LiveContents.Clear();
            foreach (ContentItemVO vo in ContentsVO)
            {
                // Only entries with liveStatus 1 are counted as live.
                if(vo.data.liveStatus == 1)
                {
                    LiveContents.Add(vo);
                }
            }

            liveNum = LiveContents.Count;
            // At most three display slots go to live videos.
            if (liveNum > 3)
            {
                liveNum = 3;
            }
            // Items takes the first 6 - liveNum entries of the reply in order. For example, 4 live
            // videos cap liveNum at 3, so Items holds 3 entries, and with none live it holds 6.
            foreach (ContentItemVO vo in ContentsVO)
            {
                Items.Add(vo);
                if (Items.Count == (6 - liveNum))
                {
                    break;
                }
            }
            CurrentDisplayNum = Items.Count;
            SendNotification("REFRESH_LIVECARD_LIST");            
        }
        private void LoadVideosByPage(bool isInit = false)     
        {            
            // These fixed bounds are used only for the first request. Other calls send the range
            // that CacheData just set.
            if (isInit == true)
            {
                StartIndex = 0;
                EndIdex = 60;
            }

            SingletonMono<CgiManager>.Instance.LoadLiveDataForHomeByPage((result) =>
            {
                resultContents = result;
                StartIndex = result.start;
                EndIdex = result.end;
                CurrentDataTotal = result.total;
                CurrentLiveTotalNum = result.liveNum;

                // Only the initial reply skips UpdateCardData, since its job is to supply totals
                // before CacheData(1) requests page 1.
                if (isInit == false)
                {
                    UpdateCardData(result.contents);
                }
                else
                {
                    CacheData(1);
                }
            }, (errorMsg) =>
            {
                GalnetixToast.ShowDataFail();
            }, StartIndex, EndIdex);
            _loadDataBreak = false; 
        }
        /// <summary>
        /// Extends the stored reply with the next window of indexes EndIdex + 1 to EndIdex + 29.
        /// This happens only while EndIdex + 29 is below CurrentDataTotal, and EndIdex moves to the
        /// reply's end.
        /// </summary>
        private void CacheDataResultContents() //加载后续拼接内容
        {
            if ((EndIdex + 29) < CurrentDataTotal)
            {
                SingletonMono<CgiManager>.Instance.LoadLiveDataForHomeByPage((result) =>
                {
                    resultContents.contents.AddRange(result.contents);
                    EndIdex = result.end;
                }, (errorMsg) =>
                {
                    GalnetixToast.ShowDataFail();
                }, EndIdex + 1, EndIdex + 29);
            }            
        }
    }
}
