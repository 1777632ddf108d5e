/*
 * Shows one page of up to ten movie cards on a gaze-driven VR panel and turns arrow, return and
 * card clicks into actions that other code subscribes to. LoadCardList fades the current cards
 * out. After 0.2 s, ResetItems destroys or clones cards until there is one per entry, and
 * FadeInItems, also scheduled 0.2 s out, writes each entry into its card. Clones come from a
 * hidden template child and sit in the slot of YKCardItemParent for their position.
 */
using System;
using UnityEngine;
using System.Collections;
using Galnetix.VRPro.Http;
using System.Collections.Generic;
using UnityEngine.UI;

using VRStandardAssets.Utils;
using WelriRex;

public class MovieLibraryPanel : MonoBehaviour
{
	/// <summary>
	/// 当前翻页板子显示的视频数量
	/// </summary>
	private IList<ContentItemVO> cardList;
	

	private IList<ContentItemVO> cardList_next;

	//当前凝视的图片；
	public YKGiantScreenItem CurrentHoverItem;
	//模块卡片的prefab
	public YKGiantScreenItem itemPrefab;
	public Image LeftImg_CardBoard;
	public Image RightImg_CardBoard;


	/// <summary>
	/// Cards per page; ShowPageCount divides the total by this to get the page count.
	/// </summary>
	public const int PageShowNum = 10;

	public VRInteractiveItem ReturnButton;

	public GameObject MovieLibraryPanelParent;

	[HideInInspector]
	public Action<ContentItemVO> OnCardClick;
	[HideInInspector]
	public Action OnPrevious;
	[HideInInspector]
	public Action OnNext;
	[HideInInspector]
	public Action OnReturn;
	[HideInInspector]
	public Action OnBack;

	private bool preventDoubleClick = false;
	public List<GameObject> YKCardItemParent = new List<GameObject>();
	private List<YKGiantScreenItem> itemList = new List<YKGiantScreenItem>();

	private void Start()
	{
	}

	private void Awake()
	{


		// The child named YKCardItem is the template every card is cloned from; hiding it leaves
		// only the clones visible.
		itemPrefab = transform.Find("YKCardItem").GetComponent<YKGiantScreenItem>();
		itemPrefab.gameObject.SetActive(false);

		LeftImg_CardBoard.GetComponent<VRInteractiveItem>().OnClick += new Action(CardPanel_OnPrevious);
		RightImg_CardBoard.GetComponent<VRInteractiveItem>().OnClick += new Action(CardPanel_OnNext);

		ReturnButton.OnClick += new Action(CardPanel_OnReturn);
	}

	void CardPanel_OnReturn()
	{
		if (OnBack != null)
		{
			Debug.Log("CardPanel_OnReturnCardPanel_OnReturn");
			OnBack();
		}
	}

	/// <summary>
	/// The gaze event is reported only when a listener is attached, so an unhandled arrow press is
	/// neither acted on nor reported.
	/// </summary>
	void CardPanel_OnPrevious()
	{
		Debug.Log("CardPanel_OnPrevious");
		if (OnPrevious != null)
		{
			OnPrevious();
			GalnetixReportManager.ReportBeltetecGazeHome("left");
		}
	}

	void CardPanel_OnNext()
	{
		Debug.Log("CardPanel_OnNext");
		if (OnNext != null)
		{
			OnNext();
			GalnetixReportManager.ReportBeltetecGazeHome("right");
		}
	}


	public void LoadCardList(IList<ContentItemVO> list)
	{
		this.cardList = list;
		this.RefreshUI(this.cardList);	//加载封面资源
		this.FadeOutItems();
	}

	/// <summary>
	/// Matches the card count to cardList_next. Extra cards go from the end by always taking index
	/// dataCount, and missing ones are cloned. Example: 4 cards and 7 entries create cards for
	/// one-based slots 5 to 7, which are parents 4 to 6, so YKCardItemParent needs at least as many
	/// slots as entries.
	/// </summary>
	private void ResetItems()
	{
		int itemCount = itemList.Count;
		int dataCount = cardList_next.Count;

		if (itemCount > dataCount)
		{
			while (itemList.Count > dataCount)
			{
				GameObject go = itemList[dataCount].gameObject;
				itemList.Remove(itemList[dataCount]);
				Destroy(go);
			}
		}
		else if (itemCount < dataCount)
		{
			for (int i = itemCount; i < dataCount; i++)
			{
				YKGiantScreenItem cardItem = CreateItem(i + 1);
				itemList.Add(cardItem);
			}
		}
	}

	private void CancelPreventDoubleClick()
	{
		preventDoubleClick = false;
	}


	private YKGiantScreenItem CreateItem(int i)
	{
		YKGiantScreenItem item = Instantiate<YKGiantScreenItem>(itemPrefab);
		item.transform.SetParent(YKCardItemParent[i - 1].transform);
		item.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		item.transform.localScale = Vector3.one;
		item.transform.localPosition = Vector3.zero;
		item.gameObject.SetActive(true);

		// The item variable is captured, so a click sends the data that card's last UpdateData
		// set.
		item.OnClick += () =>
		{
			if (OnCardClick != null && !preventDoubleClick)
			{
				OnCardClick(item.cardData);
				preventDoubleClick = true;
				// Invoke finds the method by name; renaming CancelPreventDoubleClick would leave
				// the flag set and block every later card click.
				Invoke("CancelPreventDoubleClick", 1f);
			}
		};

		return item;
	}

	private void RefreshUI(IList<ContentItemVO> datas)
	{
		cardList_next = datas;

		FadeOutItems();
		Invoke("FadeInItems", 0.2f);
	}

	/// <summary>
	/// Page count is the ceiling of total / PageShowNum: 25 gives 3, and 20 gives 2. Both arrows
	/// are enabled first. With 0 or 1 page both are then disabled; otherwise page 1 disables left
	/// and the last page disables right, so current is one-based.
	/// </summary>
	public void ShowPageCount(int current, int total)
	{
		int tempPage = 1;
		if (total % PageShowNum > 0)
		{
			tempPage = (total / PageShowNum) + 1;
		}
		else
		{
			tempPage = (total / PageShowNum);
		}

		LeftImg_CardBoard.transform.GetComponent<YKVRButton>().SetEnable();
		RightImg_CardBoard.transform.GetComponent<YKVRButton>().SetEnable();

		if (tempPage == 1 || tempPage == 0)
		{

			LeftImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
			RightImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();

			return;
		}

		if (current == 1)
		{
			LeftImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
		}

		if (current == tempPage)
		{
			RightImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
		}

	}

	private void FadeOutItems()
	{
		if (itemList != null)
		{
			foreach (var one in itemList)
			{
				one.FadeOut();
			}
		}
		Invoke("ResetItems", 0.2f);
	}

	private void FadeInItems()
	{
		if (itemList != null)
		{
			for (int i = 0; i < itemList.Count; i++)
			{
				itemList[i].UpdateData(cardList_next[i]);

			}
		}
	}

	public void ExitClearCard()
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			Destroy(itemList[i].gameObject);
		}
		itemList.Clear();
	}

	public void Show()
	{
		MovieLibraryPanelParent.gameObject.SetActive(true);
	}

	public void Hide()
	{
		MovieLibraryPanelParent.gameObject.SetActive(false);
	}
}
