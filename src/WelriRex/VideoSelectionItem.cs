/*
 * Shows one selectable entry with a stage label and a VIP logo, and reports clicks by passing its
 * stored index to OnClick. UpdateData first re-enables the button, then stores the data and index
 * and sets the label and logo.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WelriRex
{
	public class VideoSelectionItem : YKUIParent
	{		
		[HideInInspector]
		public UnityEngine.UI.Text txtIndex;
		public YKVRButton sprite;
		public VRStandardAssets.Utils.VRInteractiveItem button;
		public GameObject vipLogo;

		[HideInInspector]
		public ContentItemVO cardData;
		[HideInInspector]
		public int index;

		public System.Action<int> OnClick;

		void Awake ()
		{
			sprite = GetComponent<YKVRButton>();
			button = GetComponent<VRStandardAssets.Utils.VRInteractiveItem>();
			
			button.OnClick += Item_OnClick;
		}

		void Start ()
		{
		}
		
		private void Item_OnClick()
		{
			if (OnClick != null) OnClick(index);
		}
		
		public void UpdateData(ContentItemVO data, int index, string stage)
		{
			// Re-enabling first clears a disabled state left from the last time this item was
			// current.
			InitSelectState();
			
			cardData = data;
			this.index = index;
			txtIndex.text = stage;
			// The logo is shown only when paid equals 1.
			if (data.data.paid == 1)
			{
				ShowVipLogo();
			}
			else
			{
				HideVipLogo();
			}
		}

		private void ShowVipLogo()
		{
			vipLogo.SetActive(true);
		}

		private void HideVipLogo()
		{
			vipLogo.SetActive(false);
		}

		public void InitSelectState()
		{
			sprite.SetEnable();
		}
		
		/// <summary>
		/// Disables the button to mark this entry as the current selection.
		/// </summary>
		public void SetCurrentSelect()
		{
			sprite.SetDisable();
		}
	}
}
