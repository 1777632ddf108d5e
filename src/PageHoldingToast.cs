using UnityEngine;

/// <summary>
/// 页面持有 toast 提示类 - 简易实现
/// </summary>
public class PageHoldingToast : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
