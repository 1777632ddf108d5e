/*
 * A logout confirmation dialog whose OK and Cancel buttons each call their action if one is
 * assigned; Show and Hide only toggle the object.
 */
using idealseelib;
using System;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using YTapping;

public class LogoutPanel: MonoBehaviour {
	public VRInteractiveItem BtnOk;
	public VRInteractiveItem BtnCancel;

	public Action OnLogout;
	public Action OnCancel;

	private void Start()
	{
		BtnOk.OnClick += () => {
			if(OnLogout != null) {
				OnLogout();
			}
		};

		BtnCancel.OnClick += () => {
			if(OnCancel != null) {
				OnCancel();
			}
		};
	}

	public void Show()
	{
		this.gameObject.SetActive(true);
	}

	public void Hide() {
		this.gameObject.SetActive(false);
	}
}
