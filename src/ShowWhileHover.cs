/*
 * Shows every object in Targets while the gaze rests on the VRInteractiveItem on this same
 * GameObject, and hides them when it leaves, using its OnOver and OnOut events subscribed in
 * Awake.
 */
using UnityEngine;
using VRStandardAssets.Utils;

/// <summary>
/// 当陀螺仪看到指定选项卡后，功能选项卡会显示出来
/// </summary>
public class ShowWhileHover : MonoBehaviour
{
    public GameObject[] Targets;
    private VRInteractiveItem interactiveItem;

    private void Awake()
    {
        interactiveItem = GetComponent<VRInteractiveItem>();

        interactiveItem.OnOver += OnGazeIn;
        interactiveItem.OnOut += OnGazeOut;
    }

    private void OnGazeIn()
    {
        ShowObject(true);
    }


    private void OnGazeOut()
    {
        ShowObject(false);
    }

    private void ShowObject(bool isShow)
    {
        for (int i = 0; i < Targets.Length; i++)
        {
            Targets[i].SetActive(isShow);
        }
    }

}
