/*
 * Polls gaze hover for registered panels. Update skips ten calls, then on the eleventh casts a
 * physics ray from the VREyeRaycaster's RayCaster transform along its forward axis. On each run,
 * every registration gets its hover callback when the hit collider's GameObject name equals the
 * registered name, and its unhover callback otherwise; when nothing is hit, all get unhover.
 * Matching is by name, not by the GameObject used as the registration key, and callbacks fire on
 * every run rather than only on change. Registering the same GameObject twice throws from
 * Dictionary.Add.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using VRStandardAssets.Utils;

public class PanelHoverManager : SingletonMono<PanelHoverManager>
{
    private VREyeRaycaster _VREyeRaycaster;

	public delegate void PanelHoverCallBack(String name);

	public delegate void PanelUnhoverCallBack(String name);


	class PanelHoverModel
	{
		public PanelHoverCallBack callback;
		public PanelUnhoverCallBack uncallback;
		public String name;

		public PanelHoverModel(PanelHoverCallBack hoverCallback, PanelUnhoverCallBack unhoverCallback, string panelName)
		{
			this.callback = hoverCallback;
			this.uncallback = unhoverCallback;
			this.name = panelName;
		}
	}

	private int times = 0;
	private const int RateOfRun = 10;
	private Dictionary<GameObject, PanelHoverModel> CallbackMap = new Dictionary<GameObject, PanelHoverModel>();

	void Start()
	{
	}

	public void RegisterPanelHoverEvent(GameObject go, PanelHoverCallBack callback, PanelUnhoverCallBack uncallback, string name)
	{
		CallbackMap.Add(go, new PanelHoverModel(callback, uncallback, name));
	}

	public void RemovePanelHoverEvent(GameObject go)
	{
		CallbackMap.Remove(go);
    }

    private Transform RayCaster()
    {

        if (_VREyeRaycaster == null)
        {
            _VREyeRaycaster = GameObject.FindObjectOfType<VREyeRaycaster>();
        }

        return _VREyeRaycaster.RayCaster;
    }
	void Update()
	{

		if (times < RateOfRun)
		{
			times++;
			return;
		}
		else
		{
			times = 0;
		}

        Ray ray = new Ray(RayCaster().position, RayCaster().forward);

        RaycastHit hitInfo;
        bool isCollider = Physics.Raycast(ray, out hitInfo);

        if (isCollider)
		{
			// Callbacks must not register or remove panels, since changing CallbackMap during this
			// enumeration throws.
			foreach (KeyValuePair<GameObject, PanelHoverModel> item in CallbackMap)
			{
				PanelHoverModel callback = item.Value;

				if (hitInfo.collider.gameObject.name == callback.name)
				{
					callback.callback(callback.name);
				}
				else
				{
					callback.uncallback(callback.name);
				}
			}
		}
		else
		{
			foreach (KeyValuePair<GameObject, PanelHoverModel> item in CallbackMap)
			{
				PanelHoverModel callback = item.Value;

				callback.uncallback(callback.name);
			}
		}
	}
}
