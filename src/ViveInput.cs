/*
 * Singleton MonoBehaviour that exposes two SteamVR controllers to the rest of the program. In
 * Start it fetches the SteamVR_TrackedObject from each controller object and subscribes handler
 * methods to ten SteamVR_TrackedController events per hand. Its public query methods resolve the
 * SteamVR_Controller.Device again on every call from the tracked object's index. When the index is
 * below zero or no device is found, those methods return false or Vector2.zero. Callers must not
 * use the queries before Start has run, because the tracked-object fields stay null until then.
 */
using UnityEngine;
using UnityEngine.UI;
using Valve.VR;
	
/// <summary>
/// HTC Vive外部设备Input系统
/// //需要搭配SteamVR插件才行
/// 别直接挂在VR相机上，因为它们俩的生命周期是不一样的
/// </summary>
public class ViveInput : SingletonMono<ViveInput> {

    private static ViveInput m_Instance;
    //SteamVR 控制器设备对象
    public GameObject leftcontroller;
    public GameObject rightcontroller;

    //与UI交互的射线是否命中UI
    bool isHitLeft = false;
    bool isHitRight = false;
    Transform hitTransformLeft = null;
    Transform hitTransformRight = null;

    SteamVR_TrackedObject trackedleftObj;
    SteamVR_TrackedObject trackedrightObj;
    Vector2 beginTouchPos;
    Vector2 leftbeginTouchPos;
    Vector2 touchTemp;
    Vector2 lefttouchTemp;
    Vector2 endTouchPos;
    float minSwipeLength = 0.4f;
    //分离seek状态
    int seekChange = 0;

    bool leftTriggerDown = false;
    //左手扳机按下坐标
    Vector3 leftTriggerDownPos;
    bool rightTriggerDown = false;
    Vector3 rightTriggerDownPos;
    private int touched = 0;
    private int flag = 0;
    private int lefttouched = 0;
    private int leftflag = 0;

    /// <summary>
    /// Both controller fields must be assigned and must carry SteamVR_TrackedObject and
    /// SteamVR_TrackedController components. Otherwise GetComponent returns null and the calls
    /// below throw.
    /// </summary>
    void Start()
    {
        trackedleftObj = leftcontroller.GetComponent<SteamVR_TrackedObject>();
        trackedrightObj = rightcontroller.GetComponent<SteamVR_TrackedObject>();
        //左手事件
        leftcontroller.GetComponent<SteamVR_TrackedController>().PadClicked += new ClickedEventHandler(LeftPadClicked);
        leftcontroller.GetComponent<SteamVR_TrackedController>().PadTouched += new ClickedEventHandler(LeftPadTouched);
        leftcontroller.GetComponent<SteamVR_TrackedController>().PadUnclicked += new ClickedEventHandler(LeftPadUnclicked);
        leftcontroller.GetComponent<SteamVR_TrackedController>().PadUntouched += new ClickedEventHandler(LeftPadUntouched);
        leftcontroller.GetComponent<SteamVR_TrackedController>().TriggerClicked += new ClickedEventHandler(LeftTriggerClicked);
        leftcontroller.GetComponent<SteamVR_TrackedController>().TriggerUnclicked += new ClickedEventHandler(LeftTriggerUnclicked);
        leftcontroller.GetComponent<SteamVR_TrackedController>().MenuButtonClicked += new ClickedEventHandler(LeftMenuButtonClicked);
        leftcontroller.GetComponent<SteamVR_TrackedController>().MenuButtonUnclicked += new ClickedEventHandler(LeftMenuButtonUnclicked);
        leftcontroller.GetComponent<SteamVR_TrackedController>().Gripped += new ClickedEventHandler(LeftGripped);
        leftcontroller.GetComponent<SteamVR_TrackedController>().Ungripped += new ClickedEventHandler(LeftUngripped);
        //右手事件
        rightcontroller.GetComponent<SteamVR_TrackedController>().PadClicked += new ClickedEventHandler(RightPadClicked);
        rightcontroller.GetComponent<SteamVR_TrackedController>().PadTouched += new ClickedEventHandler(RightPadTouched);
        rightcontroller.GetComponent<SteamVR_TrackedController>().PadUnclicked += new ClickedEventHandler(RightPadUnclicked);
        rightcontroller.GetComponent<SteamVR_TrackedController>().PadUntouched += new ClickedEventHandler(RightPadUntouched);
        rightcontroller.GetComponent<SteamVR_TrackedController>().TriggerClicked += new ClickedEventHandler(RightTriggerClicked);
        rightcontroller.GetComponent<SteamVR_TrackedController>().TriggerUnclicked += new ClickedEventHandler(RightTriggerUnclicked);
        rightcontroller.GetComponent<SteamVR_TrackedController>().MenuButtonClicked += new ClickedEventHandler(RightMenuButtonClicked);
        rightcontroller.GetComponent<SteamVR_TrackedController>().MenuButtonUnclicked += new ClickedEventHandler(RightMenuButtonUnclicked);
        rightcontroller.GetComponent<SteamVR_TrackedController>().Gripped += new ClickedEventHandler(RightGripped);
        rightcontroller.GetComponent<SteamVR_TrackedController>().Ungripped += new ClickedEventHandler(RightUngripped);
    }

    #region 事件函数
    //左手触摸板
    public void LeftPadClicked(object sender, ClickedEventArgs e)
    {
    }
    public void LeftPadTouched(object sender, ClickedEventArgs e)
    {
    }
    public void LeftPadUnclicked(object sender, ClickedEventArgs e)
    {
    }
    public void LeftPadUntouched(object sender, ClickedEventArgs e)
    {
    }
    //左手扳机
    public void LeftTriggerUnclicked(object sender, ClickedEventArgs e)
    {
    }
    public void LeftTriggerClicked(object sender, ClickedEventArgs e)
    {
    }
    public void LeftMenuButtonClicked(object sender, ClickedEventArgs e)
    {
        //按下左手蓝色按钮
    }
    public void LeftMenuButtonUnclicked(object sender, ClickedEventArgs e)
    {
        //松开左手蓝色按钮
    }
    //右手蓝色按钮
    public void RightMenuButtonUnclicked(object sender, ClickedEventArgs e)
    {
        //松开右手蓝色按钮
    }
    public void RightMenuButtonClicked(object sender, ClickedEventArgs e)
    {
        //按下右手蓝色按钮
    }
    //右手触摸板
    public void RightPadClicked(object sender, ClickedEventArgs e)
    {
    }
    public void RightPadUnclicked(object sender, ClickedEventArgs e)
    {
    }
    public void RightPadTouched(object sender, ClickedEventArgs e)
    {

    }
    public void RightPadUntouched(object sender, ClickedEventArgs e)
    {
    }
    //右手扳机
    public void RightTriggerUnclicked(object sender, ClickedEventArgs e)
    {
    }
    public void RightTriggerClicked(object sender, ClickedEventArgs e)
    {
    }
    //握住手柄
    public void RightGripped(object sender, ClickedEventArgs e)
    {
    }
    public void RightUngripped(object sender, ClickedEventArgs e)
    {

    }
    public void LeftGripped(object sender, ClickedEventArgs e)
    {
    }
    public void LeftUngripped(object sender, ClickedEventArgs e)
    {

    }

    #endregion

    #region 手柄外部调用方法
    //获取左手位置
    public Vector3 GetLeftPosition()
    {
        // This is the world-space position of the tracked object's transform, which
        // SteamVR_TrackedObject moves to follow the controller.
        return trackedleftObj.gameObject.transform.position;
    }

    //获取右手位置
    public Vector3 GetRightPosition()
    {
        return trackedrightObj.gameObject.transform.position;
    }

    //左手震动
    public void pulseLeft(ushort time = 3000)
    {
        // The tracked index cast to int is -1 when the controller is not tracked, and in that case
        // no pulse is sent.
        if ((int)trackedleftObj.index > -1)
        {
            SteamVR_Controller.Device device = SteamVR_Controller.Input((int)trackedleftObj.index);
            device.TriggerHapticPulse(time, EVRButtonId.k_EButton_Axis0);
        }
    }

    //右手震动
    public void pulseRight(ushort time = 3000)
    {
        if ((int)trackedrightObj.index > -1)
        {
            SteamVR_Controller.Device device = SteamVR_Controller.Input((int)trackedrightObj.index);
            device.TriggerHapticPulse(time, EVRButtonId.k_EButton_Axis0);
        }
    }

    //点击触摸板
    public bool GetLeftTouchpadTouchDown()
    {
        // Returns true only on the frame the touch begins, via GetTouchDown in the section below.
        return GetTouchDown(GetLeftDevice());

    }

    public bool GetRightTouchpadTouchDown()
    {
        return GetTouchDown(GetRightDevice());
    }

    //是否长按触摸板
    public bool GetLeftTouchpadTouchingDown()
    {
        // Returns true on every frame while the pad is touched, unlike the TouchDown variant,
        // which fires only once.
        return GetTouchingDown(GetLeftDevice());
    }
    public bool GetRightTouchpadTouchingDown()
    {
        return GetTouchingDown(GetRightDevice());
    }

    //触摸板抬起
    public bool GetLeftTouchpadTouchUp()
    {
        return GetTouchUp(GetLeftDevice());
    }

    public bool GetRightTouchpadTouchUp()
    {
        return GetTouchUp(GetRightDevice());
    }

    //获取菜单键
    public bool GetLeftMenuPressUp()
    {
        // Returns true only on the frame the application menu button is released, not while it is
        // held.
        return GetPressUp(GetLeftDevice(), SteamVR_Controller.ButtonMask.ApplicationMenu);
    }
    public bool GetRightMenuPressUp()
    {
        return GetPressUp(GetRightDevice(), SteamVR_Controller.ButtonMask.ApplicationMenu);
    }

    //获取扳机
    public bool GetLeftTriggerPressUp()
    {
        return GetPressUp(GetLeftDevice(), SteamVR_Controller.ButtonMask.Trigger);
    }
    public bool GetRightTriggerPressUp()
    {
        return GetPressUp(GetRightDevice(), SteamVR_Controller.ButtonMask.Trigger);
    }

    //返回触摸的坐标
    public Vector2 GetLeftTouchpadPos()
    {
        // The result is the trackpad's x and y, each from -1 to 1, with 0,0 at the centre. An
        // untracked controller also yields 0,0, so it cannot be told apart from a touch at the
        // centre.
        return GetTouchpadPos(GetLeftDevice());
    }

    public Vector2 GetRightTouchpadPos()
    {
        return GetTouchpadPos(GetRightDevice());
    }

    #endregion

    #region 手柄内部方法

    /// <summary>
    /// The device is resolved on every call rather than cached, so a controller that becomes
    /// tracked later is picked up without restarting. A null result means untracked, and every
    /// caller maps null to false or zero.
    /// </summary>
    private SteamVR_Controller.Device GetLeftDevice()
    {

        if ((int)trackedleftObj.index > -1)
        {
            SteamVR_Controller.Device device = SteamVR_Controller.Input((int)trackedleftObj.index);
            if (device != null)
            {
                return device;
            }
        }
        return null;
    }

    private SteamVR_Controller.Device GetRightDevice()
    {
        if ((int)trackedrightObj.index > -1)
        {
            SteamVR_Controller.Device device = SteamVR_Controller.Input((int)trackedrightObj.index);
            if (device != null)
            {
                return device;
            }
        }
        return null;
    }

    //获取触摸板位置
    private Vector2 GetTouchpadPos(SteamVR_Controller.Device device)
    {
        if (device == null)
            return Vector2.zero;
        // Axis0 is the trackpad axis on these controllers; the same id is used for haptic pulses
        // above.
        return device.GetAxis(EVRButtonId.k_EButton_Axis0);
    }

    private bool GetTouchingDown(SteamVR_Controller.Device device)
    {
        if (device == null)
            return false;
        return device.GetTouch(SteamVR_Controller.ButtonMask.Touchpad);
    }

    ////同上，但不同的是仅在触碰的时候返回true，持续按下时仅在第一次返回true
    private bool GetTouchDown(SteamVR_Controller.Device device)
    {
        if (device == null)
            return false;
        return device.GetTouchDown(SteamVR_Controller.ButtonMask.Touchpad);
    }

    //同上，但是松开的时候返回true，按住期间会一直返回false
    private bool GetTouchUp(SteamVR_Controller.Device device)
    {
        if (device == null)
            return false;
        return device.GetTouchUp(SteamVR_Controller.ButtonMask.Touchpad);
    }

    //点击按钮
    private bool GetPressUp(SteamVR_Controller.Device device, ulong mask)
    {
        if (device == null)
            return false;
        return device.GetPressUp(mask);
    }
    #endregion

    // Update is called once per frame
    void Update()
    {
    }

}
