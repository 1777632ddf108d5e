/*
 * Connects the search panel to the search result flow. Once registered, it parses each search
 * response from the panel and, on success, opens the result page. It then forwards either the
 * result contents or recommendation data, followed by the search word, as notifications. A later
 * page choice comes back as SEARCH_RESULT_CURRENTPAGE and reruns the search for that page.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using LitJson;

using UnityEngine;

namespace WelriRex
{
    public class SearchMediator : Mediator
    {
        public const string NAME = "SearchMediator";

        public Action OnPageBack;

        private SearchPanel _searchPanel;

		IList<ContentItemVO> LocalVideos;

        public SearchMediator(SearchPanel localAndHistoryView)
            : base(NAME, localAndHistoryView)
        {
            _searchPanel = localAndHistoryView;
        }

        private SearchPanel SearchPanel
        {
            get
            {
                return _searchPanel;
            }
        }

		

        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                return new List<string>
                    {
                        "SEARCH_RESULT_CURRENTPAGE"
                    };
            }
        }

        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
	            case "SEARCH_RESULT_CURRENTPAGE":
					List<object> list = note.Body as List<object>;
					// The body is the [title, page] list built by QuickFlipMediator's slider
					// handler.
					SearchPanel.searchString(list[0].ToString(), Convert.ToInt32(list[1]));
	            	break;
				default:
					UnityEngine.Debug.LogError("CardListMediator.HandleNotification no case " + note.Name);
	            	break;
            }
        }
        /// <summary>
        /// 显示
        /// </summary>
        public void ShowView()
        {
            SearchPanel.Show();
        }

        /// <summary>
        /// 隐藏
        /// </summary>
        public void HideView()
        {
            SearchPanel.Hide();
        }

        public override void OnRegister()
        {
            base.OnRegister();

            // Panel events are wired here and not in the constructor, so they take effect only
            // once the mediator is registered.
            SearchPanel.OnBack += () =>
			{
				if (OnPageBack!=null)
				{
					OnPageBack();
				}
			};

            //处理搜索返回的json 消息
            SearchPanel.onHttpBack += (str) =>
			{			
				HttpResponseWithResult<ResultContents> data = (HttpResponseWithResult<ResultContents>)JsonMapper.ToObject<HttpResponseWithResult<ResultContents>>(str);

				// Only a response with code 1 and a result opens the result page; anything else is
				// logged and leaves the current page in place.
				if(data != null && data.code == 1 && data.result != null)
				{
					// The result page opens before the notifications, which it applies only while shown.
					WelriRexPage.ShowPage<PageSearchResult> ();//进入搜索结果页面
					if(data.result.contents != null){
						SendNotification("SEARCH_RESULT_BACK", data.result);//发送初始化消息
					}else{//搜索内容为空，返回数据推荐数据；
						// When contents is null, the same JSON text is parsed again as
						// ResultRecomand, and QuickFlipMediator then treats it as a single page of
						// 10.
						ResultRecomand recommandData = (ResultRecomand)JsonMapper.ToObject<ResultRecomand>(str);
						SendNotification("SEARCH_RECOMAND_BACK", recommandData);//发送初始化消息
					}

					// The search word is sent after the result notification in both branches.
					SendNotification("SEARCH_RESULT_TITLE", SearchPanel.SearchWordStr);
					
				}else{
					UnityEngine.Debug.LogErrorFormat("SuccessGetVideos : response:{0}", str);
				}
			};

            // Just init!
            HideView();
        }
    }
}
