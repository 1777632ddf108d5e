/*
 * Runs a page-seek slider panel. While the slider is hovered, a hover manager reports a 0–1
 * percent that updates a floating page label and moves it along the slider. A click turns the last
 * reported percent into a 1-based page number and passes it to onClickSlider. setTotalPage must
 * run first, because clicks are ignored with fewer than two pages. Hover callbacks are registered
 * on enable and removed on disable.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class QuickFlipPanel : YKUIParent
{
	public GameObject hoverObject;

	public Slider hoverSlider;

	public GameObject hoverLastRecordedPage;

	public Text hoverCurrentPageText;

	public Text hoverEndPageText;

	public GameObject pageProfab;

	public Text pageText;

	private float seekPercent;

	private int TotalPage;

	public Action<int> onClickSlider;

	private float sliderWidth;

	private void Awake()
	{
	}

	private void Start()
	{
		hoverObject.GetComponent<VRStandardAssets.Utils.VRInteractiveItem>().OnClick += hoverSliderOnClick;
		hoverObject.GetComponent<VRStandardAssets.Utils.VRInteractiveItem>().OnOver += ObjectOnOver;
		hoverObject.GetComponent<VRStandardAssets.Utils.VRInteractiveItem>().OnOut += hoverObjectOnOut;
		// Cached once as the unscaled width; each use multiplies it by localScale.x.
		sliderWidth = hoverSlider.GetComponent<RectTransform>().rect.width;
	}

	private void OnEnable()
	{
		SingletonMono<SliderHoverManager>.Instance.RegisterSliderHoverEvent(hoverObject.gameObject, sliderHoverCallBack, sliderUnhoverCallBack);
	}

	private void OnDisable()
	{
		SingletonMono<SliderHoverManager>.Instance.RemoveSliderHoverEvent(hoverObject.gameObject);
	}

	protected void sliderHoverCallBack(float percent)
	{
		if (!pageProfab.activeInHierarchy)
		{
			pageProfab.SetActive(true);
		}
		seekPercent = percent;
		pageText.text = ComputeCurrentByPercent(percent);
		float num = sliderWidth * hoverSlider.transform.localScale.x;
		Vector3 localPosition = pageProfab.transform.localPosition;
		// Centres the range on the slider: with a scaled width of 400, a percent of 0.25 places
		// the label at x = -100.
		pageProfab.transform.localPosition = new Vector3(num * percent - num / 2f, localPosition.y, localPosition.z);
	}

	protected string ComputeCurrentByPercent(float percent)
	{
		// With 10 pages, a percent of 0.25 gives RoundToInt(2.25) + 1 = page 3; 0 maps to page 1
		// and 1 maps to page 10.
		return (Mathf.RoundToInt((TotalPage - 1) * percent) + 1).ToString();
	}

	protected void sliderUnhoverCallBack()
	{
	}

	public void hoverSliderOnClick()
	{
		if (TotalPage <= 1)
		{
			return;
		}
		onClickSlider(Mathf.RoundToInt(seekPercent * (TotalPage - 1)) + 1);
		hoverSlider.value = seekPercent;
	}

	private void ObjectOnOver()
	{
		// Hides the label on entry; the next hover callback shows it again.
		pageProfab.SetActive(false);
	}

	private void hoverObjectOnOver()
	{
	}

	private void hoverObjectOnOut()
	{
		pageProfab.SetActive(false);
	}

	public void setTotalPage(int totalPage)
	{
		TotalPage = totalPage;
		hoverEndPageText.text = totalPage.ToString();
	}

	public void setCurrentPageText(int currentPage)
	{
		hoverCurrentPageText.text = currentPage.ToString();
	}

	public void setSliderCurrentPagePoint(float percent)
	{
		hoverSlider.value = percent;
	}

	public void showlastRecordedPage()
	{
		hoverLastRecordedPage.SetActive(true);
		float num = hoverSlider.GetComponent<RectTransform>().rect.width * hoverSlider.transform.localScale.x;
		Vector3 localPosition = hoverLastRecordedPage.transform.localPosition;
		hoverLastRecordedPage.transform.localPosition = new Vector3(num * hoverSlider.value - num / 2f, localPosition.y, localPosition.z);
		// Invoked by name string, so renaming the target method silently stops the hide.
		Invoke("HiddedlastRecordedPage", 3f);
	}

	private void HiddedlastRecordedPage()
	{
		hoverLastRecordedPage.SetActive(false);
	}

	public void ShowView()
	{
		gameObject.SetActive(true);
	}

	public void HideView()
	{
		gameObject.SetActive(false);
	}
}
