/*
 * Runs the search screen: keyboard input, up to five saved recent searches and up to five server
 * hot words, each of which starts a search when clicked. Show subscribes key and button handlers,
 * rebuilds history from PlayerPrefs and requests hot words. Hide removes those same handlers, so
 * the two calls should stay paired. searchString rejects empty text or text with listed
 * characters, records the word and sends a pinyin or text search for ten results per page, whose
 * decrypted reply goes to onHttpBack.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using WelriRex;
using Galnetix.VRPro.Http;
using YTapping;

public class SearchPanel : MonoBehaviour
{
    public Transform HotGrid;
    public SearchHotItem hotItemPrefab;
    public Transform HistoryGrid;
    public SearchHistoryItem historyItemPrefab;
    public GameObject noHistory;
    public VRInteractiveItem BtnBack;
    public VRInteractiveItem BtnClearHis;
    /**输入框的键盘AlphaMain***/
    public YTextInput InputSearch;
    /**输入框的搜索按钮***/
    public VRInteractiveItem BtnSearch;
    public Action OnBack;
    public Action OnClean;
    public Action<string> onHttpBack;
    //搜索词储存在本地并解析历史搜索词用的
    public string SearchWordStr;
    //本地存储的词汇
    private List<string> arrSearchHistory;
    //热词
    private JsonData arrHotWord;

    private List<SearchHotItem> listHot = new List<SearchHotItem>();
    private List<SearchHistoryItem> listHistory = new List<SearchHistoryItem>();

    //不予搜索的敏感词汇
    private string[] aryReg = {
		"'", "?", "<", ">", "%", ",", ".", ">=", "=<", "_",
		";", "[", "]", "&", "/", "-", "|", "''"
	};
    /// <summary>
    /// Reused buffer for the '|'-joined history string; '|' is among the rejected characters, so a
    /// saved word cannot contain the separator.
    /// </summary>
    private StringBuilder sbHistory = new StringBuilder();

    /// <summary>
    /// Hot-word badge colours: opaque red for the first, partly transparent orange for the second
    /// and third, faint white for the rest.
    /// </summary>
    private Color colorRed = new Color(225.0f / 255.0f, 46.0f / 255.0f, 37.0f / 255.0f, 1);
    private Color colorOrange = new Color(252.0f / 255.0f, 113.0f / 255.0f, 34.0f / 255.0f, 180.0f / 255.0f);
    private Color colorWhite = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 80.0f / 255.0f);
	
	/*
	 * 搜索之前先判断是不是英文字母，如果是则使用拼音搜索接口
	 */
	//1. 首先定义一个正则表达式对象  
    Regex regEnglish = new Regex("^[a-zA-Z]");
	/// <summary>
	/// 检查是否是搜索英文字母
	/// </summary>
	/// <returns><c>true</c>, if english was checked, <c>false</c> otherwise.</returns>
	/// <param name="str">String.</param>
	private bool checkEnglish(string str)
	{
		
		
		
		// The pattern is anchored only at the start, so the first character alone decides: "abc中"
		// counts as letters, "中abc" does not.
		if(regEnglish.IsMatch(str)){
			return true;
		
		}
		return false;
		
	}

    /// <summary>
    /// Returns false if any listed string occurs anywhere in str, e.g. "a.b" fails on ".".
    /// </summary>
    private bool checkStr(string str)
    {
        for (int i = 0; i < aryReg.Length; i++)
        {
            if (str.IndexOf(aryReg[i]) != -1)
            {
                return false;
            }
        }
        return true;
    }
	
    public void searchString(string str, int currentPage = 1)
    {
        if(string.IsNullOrEmpty(str))
        {
            return;
        }
        if (!this.checkStr(str))
        {
            GalnetixToast.Show("输入包含非法字符,请重新输入!", 2.0f);
            return;
        }
        // The result page opens only when the active input field has text; the request below is
        // sent either way.
        if (YTextInput.CurrentActiveInput.text != string.Empty)
        {
            WelriRexPage.ShowPage<PageSearchResult>();
        }

        SearchWordStr = str;
        saveHistory(str);

		// A leading ASCII letter selects the pinyin search and anything else the text search; both
		// ask for 10 items of the given page.
		if(checkEnglish(str)){
		
			SearchByPinyinRequest request = new SearchByPinyinRequest(str, currentPage, 10);
			HttpAPIManager.Instance.sendRequest(request, 
				new OnRequestDone(this.handleSuccess), new OnRequestError(this.handleError));
		} else{
			
			SearchByWenziRequest request = new SearchByWenziRequest(str, currentPage, 10);
			HttpAPIManager.Instance.sendRequest(request, 
				new OnRequestDone(this.handleSuccess), new OnRequestError(this.handleError));
		
		}
    }

    void OnKeyFunctionClick()
    {
        searchString(YTextInput.CurrentActiveInput.text, 1);
    }

    void handleSuccess(string result)
    {
		// Replies are decrypted before use; onHttpBack receives the plain text.
		result = HttpAPIManager.DesDecryptFromServer(result);
        if (onHttpBack != null)
        {
            onHttpBack(result);
        }
		Debug.Log (result);
    }
    void handleError(string result)
    {
        Debug.Log(result);
    }

    void OnBackClick()
    {
        if (OnBack != null)
        {
            OnBack();
        }

    }

    void OnClearHis()
    {

        // Clears both the in-memory list and the stored key, then redraws, which shows the
        // empty-history marker.
        arrSearchHistory.Clear();
        PlayerPrefs.DeleteKey("searchHistory");
        showHistory();

    }

    //*******************************************播放界面的搜索代码开始*******************************************//
    public void Show()
    {
        if (this.InputSearch != null)
        {
            this.InputSearch.ActiveInput();
            this.InputSearch.text = string.Empty;
        }
		
		YKeyManager.Instance.OnKeyFunction += OnKeyFunctionClick;
        this.BtnBack.OnClick += OnBackClick;
        this.BtnClearHis.OnClick += OnClearHis;
        //记得热词每次都需要刷新一下
        foreach (SearchHotItem item in listHot)
        {
            // Old hot and history items are destroyed so each Show rebuilds them; hot words return
            // through the request sent at the end.
            Destroy(item.gameObject);
        }
        listHot.Clear();
        //记得历史每次也需要刷新一下
        foreach (SearchHistoryItem item in listHistory)
        {
            Destroy(item.gameObject);
        }
        listHistory.Clear();



        this.gameObject.SetActive(true);

        if (PlayerPrefs.HasKey("searchHistory"))
        {
            // Stored history is one string joined with '|', most recent first.
            arrSearchHistory = new List<string>(PlayerPrefs.GetString("searchHistory").Split(new char[] { '|' }));
        }
        else
        {
            arrSearchHistory = new List<string>();
        }
        this.showHistory();
        GetHotWordRequest request = new GetHotWordRequest();
        HttpAPIManager.Instance.sendRequest(request, new OnRequestDone(handleHotWordSuccess), new OnRequestError(handleHotWordError));
    }



    /// <summary>
    /// Moves str to the front, dropping an earlier copy, then stores at most the first five.
    /// Example: [b, c] plus c gives [c, b], stored as "c|b". The in-memory list keeps every word.
    /// With six or more entries the stored string ends in '|', which loads back as an empty last
    /// entry.
    /// </summary>
    void saveHistory(string str)
    {
        if (arrSearchHistory == null)
        {
            arrSearchHistory = new List<string>();
        }
        if (arrSearchHistory.Contains(str))
        {
            arrSearchHistory.Remove(str);
        }
        arrSearchHistory.Insert(0, str);

        sbHistory.Length = 0;
        for (int i = 0; i < arrSearchHistory.Count; i++)
        {
            //只存储五个
            if (i > 4)
            {
                break;
            }
            sbHistory.Append(arrSearchHistory[i]);
            if (i < arrSearchHistory.Count - 1)
            {
                sbHistory.Append("|");
            }
        }
        PlayerPrefs.SetString("searchHistory", sbHistory.ToString());
        showHistory();
    }


    /// <summary>
    /// Draws at most five entries and stops at the first empty one, so a trailing empty entry from
    /// the stored string is never shown.
    /// </summary>
    void showHistory()
    {
        noHistory.SetActive(false);
        foreach (SearchHistoryItem item in listHistory)
        {
            Destroy(item.gameObject);
        }
        listHistory.Clear();

        if (arrSearchHistory.Count == 0)
        {
            noHistory.SetActive(true);
            return;
        }
        for (int i = 0; i < arrSearchHistory.Count; i++)
        {
            if (i > 4)
            {
                return;
            }
            if (string.IsNullOrEmpty(arrSearchHistory[i]))
            {
                return;
            }
            SearchHistoryItem item = Instantiate<SearchHistoryItem>(historyItemPrefab);
            listHistory.Add(item);
            item.transform.SetParent(HistoryGrid);

            item.gameObject.SetActive(true);
            item.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;

            item.videoTitle.text = arrSearchHistory[i];
            item.index = i;
            // The word is looked up by index at click time; indexes match because the list is
            // redrawn after every reorder in saveHistory.
            item.OnClick += (int index) =>
            {
                this.searchString(arrSearchHistory[index], 1);
            };

        }
    }
    /// <summary>
    /// Expects a JSON object whose "result" member is an array of words; only the first five become
    /// items.
    /// </summary>
    void handleHotWordSuccess(string result)
    {
        result=HttpAPIManager.DesDecryptFromServer(result);
        Debug.Log(result);
        //把json转化成jsonData
        JsonData jsonRoot = JsonMapper.ToObject(result);
        arrHotWord = jsonRoot["result"];
        for (int i = 0; i < arrHotWord.Count; i++)
        {
            //只读取五个记录
            if (i > 4)
            {
                return;
            }
            this.CreateItem(i);
        }


    }

    /// <summary>
    /// i is the word's position in arrHotWord; it sets the one-based rank label and the badge
    /// colour, with index 0 red and 1 and 2 orange.
    /// </summary>
    private SearchHotItem CreateItem(int i)
    {
        SearchHotItem item = Instantiate<SearchHotItem>(hotItemPrefab);
        listHot.Add(item);
        item.transform.SetParent(HotGrid);

        item.gameObject.SetActive(true);
        item.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;

        //得到一条热词的数据
        item.videoTitle.text = arrHotWord[i].ToString();
        item.index = i;
        item.num.text = (i + 1).ToString();

        if (i < 3)
        {
            item.flag.color = (i == 0) ? colorRed : colorOrange;
        }
        else
        {
            item.flag.color = colorWhite;
        }

        //点击热词的时候直接显示搜索列表
        item.OnClick += (int index) =>
        {
            this.searchString(arrHotWord[index].ToString(), 1);
        };
        return item;
    }

    /// <summary>
    /// A failed request leaves the hot list empty, since Show destroyed the old items before
    /// sending it.
    /// </summary>
    void handleHotWordError(string word)
    {

    }

    //*******************************************播放界面的搜索代码结束*******************************************//
    public void Hide()
    {
		YKeyManager.Instance.OnKeyFunction -= OnKeyFunctionClick;
        this.BtnBack.OnClick -= OnBackClick;
        this.BtnClearHis.OnClick -= OnClearHis;
        this.gameObject.SetActive(false);
    }
}
