/*
 * Turns VR controller and keyboard input into public Action fields that other code fills with
 * handlers. On Start it resolves a VRInput component and subscribes to its click, double-click,
 * swipe, long-swipe and swiping events. Each handler logs the gesture to the debug panel and calls
 * the matching Action if one is set. Update polls Escape and the VRInput back flag to raise
 * OnBack, sends player-control notifications on the P and L keys, and clears the back flag every
 * frame. Each slot is a single delegate field, so assigning with = replaces any earlier handler,
 * while += chains them.
 */
using UnityEngine;
using VRStandardAssets.Utils;
using System;
using WelriRex;

public class GalnetixInputManager : SingletonMono<GalnetixInputManager> {
    
    private VRStandardAssets.Utils.VRInput _vrinput; 
    /// <summary>
    /// Lazy lookup: it first reuses any VRInput in the scene and only adds one to this GameObject
    /// when none is found, so the getter never returns null.
    /// </summary>
    private VRStandardAssets.Utils.VRInput vrinput{ 
        get { if (_vrinput == null) { 
                _vrinput = (VRStandardAssets.Utils.VRInput)FindObjectOfType(typeof(VRStandardAssets.Utils.VRInput));
        }
        if (_vrinput == null) {
            _vrinput = gameObject.AddComponent<VRStandardAssets.Utils.VRInput>(); 
        }
        return _vrinput;
      }
    }
    
    /// <summary>
    /// Plain public fields rather than events, so any code can invoke or overwrite them; they are
    /// raised on the main thread from Update or from VRInput callbacks.
    /// </summary>
    public System.Action OnBack;
    public System.Action OnSingleTapAndNothingClick;
    public System.Action OnDoubleTapAndNothingClick;
    public System.Action OnUp;
    public System.Action OnDown;
    public System.Action OnLeft;
    public System.Action OnRight;
    public System.Action OnSwipingUp;
    public System.Action OnSwipingDown;
    public System.Action OnSwipingLeft;
    public System.Action OnSwipingRight;
    public System.Action OnLRCancel;
    public System.Action OnUDCancel;
    public System.Action OnLongClick;
    public System.Action OnLongReady;
    /// <summary>
    /// The long-swipe slots receive the slide state that VRInput reports with the gesture, so
    /// handlers can tell apart the phases of one long swipe.
    /// </summary>
    public System.Action<VRStandardAssets.Utils.VRInput.SLIDESTATE> OnLongUp;
    public System.Action<VRStandardAssets.Utils.VRInput.SLIDESTATE> OnLongDown;
    public System.Action<VRStandardAssets.Utils.VRInput.SLIDESTATE> OnLongLeft;
    public System.Action<VRStandardAssets.Utils.VRInput.SLIDESTATE> OnLongRight;
    public System.Action OnReCenter;

    void Start()
    {
        // Handlers are attached once, in Start, so they bind to whichever VRInput the vrinput
        // getter resolves at that moment.
        vrinput.OnNothingClick += OnNothingClick;
        vrinput.OnNothingDoubleClick += OnDoubleNothingClick; 
        vrinput.OnSwipe += OnSwipeDir;
        vrinput.OnLongSwipe += OnLongSwipeDir;
        vrinput.OnSwiping += OnSwipingDir;
    }

    void OnDestroy()
    { 
        
    }

    /// <summary>
    /// Every forwarding handler checks for null first, so an unassigned slot silently drops the
    /// gesture.
    /// </summary>
    private void OnNothingClick()
    {
        if(OnSingleTapAndNothingClick != null)
        {
            OnSingleTapAndNothingClick();
        }
    }

    private void OnDoubleNothingClick()
    {
        if (OnDoubleTapAndNothingClick != null)
        {
            OnDoubleTapAndNothingClick();
        }
    }

    /// <summary>
    /// Handles completed swipes; any value other than the four directions reaches default and is
    /// ignored.
    /// </summary>
    private void OnSwipeDir(VRInput.SwipeDirection dir)
    {
        switch(dir)
        {
            case VRInput.SwipeDirection.UP:
                SingletonMono<DebugPanel>.Instance.log("SwipeDirection.UP");
                if(OnUp != null)
                {
                    OnUp();
                }
                break;
            case VRInput.SwipeDirection.DOWN:
                SingletonMono<DebugPanel>.Instance.log("SwipeDirection.DOWN");
                if (OnDown != null)
                {
                    OnDown();
                }
                break;
            case VRInput.SwipeDirection.LEFT:
                SingletonMono<DebugPanel>.Instance.log("SwipeDirection.LEFT");
                if (OnLeft != null)
                {
                    OnLeft();
                }
                break;
            case VRInput.SwipeDirection.RIGHT:
                SingletonMono<DebugPanel>.Instance.log("SwipeDirection.RIGHT");
                if (OnRight != null)
                {
                    OnRight();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// CHECK_READY and LONG_CLICK call slots that take no argument, while the four directional
    /// cases pass slideState through; the two cancel cases route to OnLRCancel and OnUDCancel
    /// separately.
    /// </summary>
    private void OnLongSwipeDir(VRInput.LongSwipeAction action, VRInput.SLIDESTATE slideState)
    {
        switch (action)
        {
            case VRInput.LongSwipeAction.CHECK_READY:
                SingletonMono<DebugPanel>.Instance.log("CHECK_READY");
                if(OnLongReady != null)
                {
                    OnLongReady();
                }
                break;
            case VRInput.LongSwipeAction.LONG_CLICK:
                SingletonMono<DebugPanel>.Instance.log("LONG_CLICK");
                if (OnLongClick != null)
                {
                    OnLongClick();
                }
                break;
            case VRInput.LongSwipeAction.LONG_SWIPE_DOWN:
                SingletonMono<DebugPanel>.Instance.log("LONG_SWIPE_DOWN");
                if (OnLongDown != null)
                {
                    OnLongDown(slideState);
                }
                break;
            case VRInput.LongSwipeAction.LONG_SWIPE_UP:
                SingletonMono<DebugPanel>.Instance.log("LONG_SWIPE_UP");
                if (OnLongUp != null)
                {
                    OnLongUp(slideState);
                }
                break;
            case VRInput.LongSwipeAction.LONG_SWIPE_LEFT:
                SingletonMono<DebugPanel>.Instance.log("LONG_SWIPE_LEFT");
                if (OnLongLeft != null)
                {
                    OnLongLeft(slideState);
                }
                break;
            case VRInput.LongSwipeAction.LONG_SWIPE_RIGHT:
                SingletonMono<DebugPanel>.Instance.log("LONG_SWIPE_RIGHT");
                if(OnLongRight != null)
                {
                    OnLongRight(slideState);
                }
                break;
            case VRInput.LongSwipeAction.LONG_LF_CANCEL:
                SingletonMono<DebugPanel>.Instance.log("LONG_CANCEL");
                if(OnLRCancel != null)
                {
                    OnLRCancel();
                }
                break;
            case VRInput.LongSwipeAction.LONG_UD_CANCEL:
                SingletonMono<DebugPanel>.Instance.log("LONG_CANCEL");
                if (OnUDCancel != null)
                {
                    OnUDCancel();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Forwards to the OnSwiping… slots rather than to OnUp/OnDown/OnLeft/OnRight, so handlers for
    /// this stream and for finished swipes are kept apart.
    /// </summary>
    private void OnSwipingDir(VRInput.SwipeDirection dir)
    {
        switch (dir)
        {
            case VRInput.SwipeDirection.UP:
                SingletonMono<DebugPanel>.Instance.log("Swiping UP");
                if (OnSwipingUp != null)
                {
                    OnSwipingUp();
                }
                break;
            case VRInput.SwipeDirection.DOWN:
                SingletonMono<DebugPanel>.Instance.log("Swiping DOWN");
                if (OnSwipingDown != null)
                {
                    OnSwipingDown();
                }
                break;
            case VRInput.SwipeDirection.LEFT:
                SingletonMono<DebugPanel>.Instance.log("Swiping LEFT");
                if (OnSwipingLeft != null)
                {
                    OnSwipingLeft();
                }
                break;
            case VRInput.SwipeDirection.RIGHT:
                SingletonMono<DebugPanel>.Instance.log("Swiping RIGHT");
                if (OnSwipingRight != null)
                {
                    OnSwipingRight();
                }
                break;
            default:
                break;
        }
    }

    void Update()
    {
        // GetKeyUp is true only on the frame the key is released, so holding Escape raises OnBack
        // once.
        if (Input.GetKeyUp(KeyCode.Escape) || vrinput.isBackBtnClicked)
        {
            if(OnBack != null)
            {
                OnBack();
            }
        }
        if(Input.GetKeyUp(KeyCode.P))
        {
            Debug.Log("input P");
            // Keyboard shortcut: P first asks for the live details panel to update, then shows the
            // play controls.
            ApplicationFacade.Instance.SendNotification("UPDATE_PANEL_LIVE_DETAILS");
            ApplicationFacade.Instance.SendNotification("SHOW_CONTROL_PLAY");
        }

        if (Input.GetKeyUp(KeyCode.L))
        {
            // Keyboard shortcut: L hides the play controls.
            ApplicationFacade.Instance.SendNotification("HIDE_CONTROL_PLAY");
        }

        // Cleared after the check on every frame, so one back press reported by VRInput raises
        // OnBack only once and not again on later frames.
        vrinput.isBackBtnClicked = false;
    }
}
