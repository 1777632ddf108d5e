/*
 * Pauses playback when the device is on mobile data and the user hasn't agreed, by listening to
 * GalnetixNetworkManager's change events and showing a panel with back and continue buttons.
 * allowUseDataNetwork records the user's choice: continue sets it, and back, Activate and
 * Deactivate clear it. shouldPlay is the check callers make before playing. Showing the panel and
 * resuming playback only happen while LorsaNexManager.PLAY_SCENE is true.
 */
using PureMVC.Interfaces;
using UnityEngine;
using VRStandardAssets.Utils;
using LorsaNex;
using WelriRex;


public class LorsaNexNetworkManager : SingletonMono<LorsaNexNetworkManager>
{
    public GameObject networkSwitchPanel;
    public bool allowUseDataNetwork = false;

    public static bool NETWORK_SCENE = false;
    

    private VRInteractiveItem btnBack;
    private VRInteractiveItem btnContinue;
    
    private GalnetixNetworkManager networkManager;

    /// <summary>
    /// Returns false without further action while the panel is up. On mobile data, with monitoring
    /// on and no permission given, it asks ShowNetworkPanel to show the panel and returns false
    /// even when that call shows nothing because PLAY_SCENE is false.
    /// </summary>
    public bool shouldPlay()
    {
        if (networkSwitchPanel != null && networkSwitchPanel.activeInHierarchy)
        { 
            Debug.Log("=================should not play: alread show switch panel");
            return false;
        }

        if (GalnetixNetworkManager.Instance.isCellarNetwork && !allowUseDataNetwork && GalnetixNetworkManager.Instance.monitoring)
        {
            Debug.Log("=================should not play: going to show switch panel - " + GalnetixNetworkManager.Instance.isCellarNetwork + allowUseDataNetwork);
            ShowNetworkPanel();
            return false;
        }

        return true;
    }

    /// <summary>
    /// Needs Start to have run first, since networkManager is assigned there.
    /// </summary>
    public void Activate()
    {
        if(networkSwitchPanel != null)
            networkSwitchPanel.SetActive(false);     
		
        networkManager.StartMonitor();
    
        allowUseDataNetwork = false;
    }

    public void Deactivate()
    {
        if(networkSwitchPanel != null)
        networkSwitchPanel.SetActive(false);
            
		
        networkManager.StopMonitor();
      
        allowUseDataNetwork = false;
    }

    public void ShowNetworkPanel()
    {
        // Outside the play scene this method does nothing.
        if (LorsaNexManager.PLAY_SCENE)
        {
            Debug.Log("=================show Network Panel");

            // An open lock screen page on top is closed before the panel is shown.
            if (WelriRex.WelriRexPage.IsTopPage<PageLockScreen>())
            {
                WelriRex.WelriRexPage.ClosePage<PageLockScreen>();
            }


            networkSwitchPanel.SetActive(true);
            ApplicationFacade.Instance.SendNotification("PAUSE_VIDEO");
            LoadingView.Hidden();

            // Static flag, set here and cleared only in HideNetworkPanel.
            NETWORK_SCENE = true;
            PlatformManager.instance.ShowController();
        }
    }

    public bool isNetWorkPanelActive()
    {
        // Checks activeSelf, unlike shouldPlay's activeInHierarchy, so it can report true while a
        // parent object is inactive.
        if (networkSwitchPanel != null)
            return (networkSwitchPanel.activeSelf == true);
        
        return false;
    }
    
    public void HideNetworkPanel()
    {
        networkSwitchPanel.SetActive(false);
        NETWORK_SCENE = false;
        PlatformManager.instance.HideController();
        
    }

	#region Common

	void ContinuePlayVideo()
	{   if (LorsaNexManager.PLAY_SCENE)
            ApplicationFacade.Instance.SendNotification("RESUME_VIDEO");
    }

	void ReturnToHome()
	{
        ApplicationFacade.Instance.SendNotification("STOP_VIDEO_AND_GOHOME");
    }

	void PauseVideo()
	{
        if (LorsaNexManager.PLAY_SCENE)
            ApplicationFacade.Instance.SendNotification("PAUSE_VIDEO");
    }

	#endregion

	#region
	void OnBackClick()
	{
        allowUseDataNetwork = false;
		HideNetworkPanel();
		ReturnToHome();
	}

	void OnContinueClick()
	{
        // Stays true until back, Activate or Deactivate runs, so later switches to mobile data and
        // later shouldPlay calls no longer show the panel.
        allowUseDataNetwork = true;
		HideNetworkPanel();
		ContinuePlayVideo();
	}
	#endregion

	void OnNetworkChangeToCellarNetwork()
	{
		Debug.Log("=================OnNetworkChangeToCellarNetwork");
        if (!allowUseDataNetwork)
        {
            ShowNetworkPanel();
        }
	}

	void OnNetworkChangeFromTo(NetworkReachability preState, NetworkReachability currentState)
   { preState = currentState; }

	void OnNetworkChangeToWiFi()
	{
        // Resumes only if the panel was showing, so a switch to WiFi during normal playback does
        // nothing here.
        if (networkSwitchPanel != null && networkSwitchPanel.activeInHierarchy)
        {
            HideNetworkPanel();
            ContinuePlayVideo();
        }
    }

	void OnNetworkChangeToNotReachable()
	{
		GalnetixToast.Show("当前无网络连接",2f);
	}

	void Start()
	{
		networkSwitchPanel = Instantiate(ResManager.Load("UI/NetworkChangePanel") as GameObject);
		// The buttons are looked up before the panel is deactivated because GameObject.Find skips
		// inactive objects. Both names must exist, or GetComponent is called on null and throws.
		btnBack = GameObject.Find("ButtonBack").GetComponent<VRInteractiveItem>();
		btnContinue = GameObject.Find("ButtonContinue").GetComponent<VRInteractiveItem>();

		btnBack.OnClick += OnBackClick;
		btnContinue.OnClick += OnContinueClick;
		networkSwitchPanel.SetActive(false);

		networkManager = GalnetixNetworkManager.Instance;
		networkManager.OnNetworkChangeToCellarNetwork += OnNetworkChangeToCellarNetwork;
		networkManager.OnNetworkChangeToWiFi += OnNetworkChangeToWiFi;
		networkManager.OnNetworkChangeToNotReachable += OnNetworkChangeToNotReachable;
		networkManager.OnNetworkChangeFromTo += OnNetworkChangeFromTo;
	}
}
