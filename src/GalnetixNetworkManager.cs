/*
 * Reports the device's current reachability and, while monitoring is on, polls it every two
 * seconds and raises events when it changes. CheckNetwork compares the live value with preState,
 * which Start and Reset seed, so only a change after that point fires anything. On a change,
 * handlers get the general from/to event first and then the event for the new state.
 */
using System;
using UnityEngine;
using WelriRex;

public class GalnetixNetworkManager : SingletonMono<GalnetixNetworkManager>
{
	/// <summary>
	/// Set by setState and Reset; the reachability properties below read
	/// Application.internetReachability directly instead.
	/// </summary>
	public static NetworkReachability testState;
    public NetworkReachability state
    {
        get
        {
            return Application.internetReachability;
        }
    }

    /// <summary>
    /// 0 maps to local area network, 1 to carrier data, and any other value, negatives included, to
    /// not reachable.
    /// </summary>
    public static void setState(int netWorkState)
    {
        if (netWorkState == 0)
        {
            testState = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
        else if (netWorkState == 1)
        {
            testState = NetworkReachability.ReachableViaCarrierDataNetwork;
        }
        else
        {
            testState = NetworkReachability.NotReachable;
        }
    }

    public bool isCellarNetwork
    {
        get
        {
            return state == NetworkReachability.ReachableViaCarrierDataNetwork;
        }
    }
    public bool isWifi
    {
        get
        {
            return state == NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }

    public bool isNotReachable
    {
        get
        {
            return state == NetworkReachability.NotReachable;
        }
    }

	private NetworkReachability preState;

    private bool isMonitoring;

    public bool monitoring
    {
        get
        {
            return isMonitoring;
        }
    }

    public void Reset()
    {
        // Seeds preState with the current value so the next check does not report the present
        // state as a change.
        testState = preState = Application.internetReachability;  
    }

    public void StartMonitor()
    {
        // Keeps a repeated call from registering a second repeating invoke.
        if(isMonitoring == false)
        {
            isMonitoring = true;
            // The first check runs after 2 seconds and then every 2 seconds; CancelInvoke in
            // StopMonitor removes it.
            InvokeRepeating("CheckNetwork", 2f, 2f);
        }
    }

	public void StopMonitor()
    {
        if(isMonitoring)
        {
            isMonitoring = false;
            CancelInvoke("CheckNetwork");
        }
    }

	public Action<NetworkReachability,NetworkReachability> OnNetworkChangeFromTo;

	public Action OnNetworkChangeToNotReachable;

	public Action OnNetworkChangeToCellarNetwork;

	public Action OnNetworkChangeToWiFi;
	
	void Start()
	{
		Reset();
	}

    void Update()
    {
		
    }

	void CheckNetwork()
	{
        NetworkReachability s = state;
        if (s != preState)
        {
			if(OnNetworkChangeFromTo != null)
			{
                OnNetworkChangeFromTo(preState, s);
			}

			switch(s)
			{
                case NetworkReachability.NotReachable:
                    {
					if(OnNetworkChangeToNotReachable != null)
					OnNetworkChangeToNotReachable();
				};break;
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                    {
					if(OnNetworkChangeToCellarNetwork != null)
					OnNetworkChangeToCellarNetwork();
				};break;
                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    {
					if(OnNetworkChangeToWiFi != null)
					OnNetworkChangeToWiFi();
				};break;
                default: break;
			}
            // Updated only after the handlers run, so a handler that reads preState still sees the
            // old value.
            preState = s;
        }
	}
}
