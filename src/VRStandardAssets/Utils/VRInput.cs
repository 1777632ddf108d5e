/*
 * Turns pointer and keyboard input, plus an HVRCORE controller when InitHuaweiController finds
 * one, into gesture events: click, double click, down, up, swipe, swiping, long swipe and cancel.
 * Each frame, Update runs CheckInput and then CheckInputHuawei, and both write the same press
 * fields: anchor positions, last release time and long-swipe state. A pointer press held past 0.8
 * s and moved 45 px from its anchor becomes a long swipe. The first direction locks the axis, the
 * event repeats at an interval set by the distance band, and release sends an axis-specific cancel
 * instead of a click.
 */
using System;
using UnityEngine;
using VRStandardAssets.Common;
using VRStandardAssets.Rush;

namespace VRStandardAssets.Utils
{
  public class VRInput : MonoBehaviour
  {
    /// <summary>
    /// Press anchor: screen pixels on the pointer path, touchpad position on the HVRCORE path.
    /// GetCurrentSLidState drags it toward the pointer, so a locked long swipe measures at most
    /// about 200 px from it.
    /// </summary>
    private Vector2 m_MouseDownPosition;
    private Vector2 m_MouseUpPosition;
    /// <summary>
    /// Pointer position from the previous pressed frame, used to get the per-frame OnSwiping
    /// direction.
    /// </summary>
    private Vector2 m_MouseLastPosition;
    /// <summary>
    /// Time of the last release. A release within m_DoubleClickTime of it is a double click, and
    /// the HVRCORE touchpad click is ignored inside that same window.
    /// </summary>
    private float m_LastMouseUpTime;
    private float m_DoubleClickTime = 0.3f;
    /// <summary>
    /// Threshold on the components of a unit direction vector; JudgeDirection uses it to split
    /// directions.
    /// </summary>
    private float m_SwipeWidth = 0.71f;
    /// <summary>
    /// Axis values from the previous call, so keyboard swipes fire only on the frame an axis leaves
    /// zero.
    /// </summary>
    private float m_LastHorizontalValue;
    private float m_LastVerticalValue;
    /// <summary>
    /// Time the current press began; long swipes are only considered 0.8 s after it.
    /// </summary>
    private float m_MouseDownTime;
    private bool m_MouseIsPress;
    /// <summary>
    /// Long-swipe direction last reported; a change away from it is sent at once without waiting
    /// for m_TargetSendTime.
    /// </summary>
    private VRInput.LongSwipeAction lastAction;
    /// <summary>
    /// Earliest time the same long-swipe direction may be sent again.
    /// </summary>
    private float m_TargetSendTime;
    /// <summary>
    /// Repeat intervals in seconds for the FAST, GENERAL and LOW distance bands. FAST_SLID_TIME
    /// also serves as the settle delay after a band change.
    /// </summary>
    private const float FAST_SLID_TIME = 0.3f;
    private const float GENERAL_SLID_TIME = 0.4f;
    private const float SLOW_SLID_TIME = 1.8f;
    private GameObject m_controller;
    private HVRCORE.IController m_huaweiController;
    /// <summary>
    /// Set after the first connected frame, which only recenters the controller; positioning and
    /// input handling start on the frame after that.
    /// </summary>
    private bool m_isHuaweiControllerReset;
    private HVRCORE.Posture m_posture;
    /// <summary>
    /// Time the App button went down, used to measure the press length on release.
    /// </summary>
    private DateTime backBtnDownTimestemp;
    /// <summary>
    /// Set by a short App press when OnCancel has no subscribers; this class never clears it.
    /// </summary>
    public bool isBackBtnClicked;
    /// <summary>
    /// Axis lock of the current long swipe. GetCurrentDirection sets it on first detection and
    /// release clears it; after locking, only its axis (left/right or up/down) matters.
    /// </summary>
    private VRInput.LongSwipeAction LongSlidAction;
    /// <summary>
    /// Distance band last used to pick TimeInterval. It is also the state sent with OnLongSwipe,
    /// and release does not reset it.
    /// </summary>
    private VRInput.SLIDESTATE LastSlidState;
    private float TimeInterval;

    /// <summary>
    /// Raised every frame by CheckInput and by the HVRCORE handler, usually with NONE, so
    /// subscribers must ignore NONE.
    /// </summary>
    public event Action<VRInput.SwipeDirection> OnSwipe;

    /// <summary>
    /// Raised while pressed, with the direction of that frame's movement and no minimum distance.
    /// </summary>
    public event Action<VRInput.SwipeDirection> OnSwiping;

    public event Action OnClick;

    public event Action OnDown;

    public event Action OnUp;

    public event Action OnDoubleClick;

    public event Action OnCancel;

    public event Action OnNothingClick;

    public event Action OnNothingDoubleClick;

    public event Action<VRInput.LongSwipeAction, VRInput.SLIDESTATE> OnLongSwipe;

    public float DoubleClickTime
    {
      get
      {
        return this.m_DoubleClickTime;
      }
    }

    public void Start()
    {
      this.InitHuaweiController();
      if (GlobalConfig.VRPlatform_IDEALENS)
        ;
    }

    /// <summary>
    /// Pointer input runs first, then HVRCORE. Because both share the press fields, a touchpad
    /// release also ends a pointer long swipe.
    /// </summary>
    private void Update()
    {
      this.CheckInput();
      this.CheckInputHuawei();
    }

    private void CheckInput()
    {
      VRInput.SwipeDirection direction = VRInput.SwipeDirection.NONE;
      // These blocks use state from earlier frames. On the frame Fire1 goes down they are skipped,
      // because m_MouseIsPress is only set further below.
      if (this.m_MouseIsPress)
      {
        VRInput.LongSwipeAction longSlidAction = this.getLongSwipeAction();
        if (this.OnLongSwipe != null && longSlidAction != VRInput.LongSwipeAction.NO_SWIPE)
          this.OnLongSwipe(longSlidAction, this.LastSlidState);
      }
      if (this.m_MouseIsPress)
      {
        // A frame with no movement normalizes to the zero vector, which JudgeDirection maps to
        // NONE, so OnSwiping is not raised.
        VRInput.SwipeDirection swipingDirection = this.DetectSwiping(new Vector2(Input.mousePosition.x, Input.mousePosition.y), this.m_MouseLastPosition);
        if (swipingDirection != VRInput.SwipeDirection.NONE && this.OnSwiping != null)
          this.OnSwiping(swipingDirection);
        this.m_MouseLastPosition = Input.mousePosition;
      }
      // The down position and last position both start at the press point, so the first swiping
      // delta is measured from it.
      if (Input.GetButtonDown("Fire1"))
      {
        SingletonMono<DebugPanel>.Instance.log("down===" + Input.mousePosition.x + "||" + Input.mousePosition.y);
        this.m_MouseDownTime = Time.time;
        this.m_MouseIsPress = true;
        this.m_MouseDownPosition = Input.mousePosition;
        this.m_MouseLastPosition = Input.mousePosition;
        if (this.OnDown != null)
          this.OnDown();
      }
      // A Space release ends a press the same way Fire1 does, but the OnUp call further down only
      // fires for Fire1.
      if (Input.GetButtonUp("Fire1") || Input.GetKeyUp(KeyCode.Space))
      {
        SingletonMono<DebugPanel>.Instance.log("up===" + Input.mousePosition.x + "||" + Input.mousePosition.y);
        // A locked long swipe ends with a cancel for its axis and NO_SLID, not with a click or a
        // swipe.
        if (this.isLongSwipe() && this.m_MouseIsPress)
        {
          if (this.OnLongSwipe != null)
          {
            if (this.IsLongSwipeLR())
              this.OnLongSwipe(VRInput.LongSwipeAction.LONG_LF_CANCEL, VRInput.SLIDESTATE.NO_SLID);
            else
              this.OnLongSwipe(VRInput.LongSwipeAction.LONG_UD_CANCEL, VRInput.SLIDESTATE.NO_SLID);
          }
        }
        else
        {
          this.m_MouseUpPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
          // Click versus double click depends on the time since the previous release, and either
          // one needs DetectSwipe to return NONE. Example: releases at 1.00 s and 1.25 s are 0.25
          // s apart, which is under 0.3, so the second raises OnDoubleClick after the first has
          // already raised OnClick.
          direction = this.DetectSwipe();
          if ((double) Time.time - (double) this.m_LastMouseUpTime < (double) this.m_DoubleClickTime)
          {
            if (this.OnDoubleClick != null && direction == VRInput.SwipeDirection.NONE)
              this.OnDoubleClick();
          }
          else if (this.OnClick != null && direction == VRInput.SwipeDirection.NONE)
            this.OnClick();
        }
        // The release time is stored after any release, long-swipe cancels included, and the
        // long-swipe state is cleared so the next press starts unlocked.
        this.m_LastMouseUpTime = Time.time;
        this.m_MouseIsPress = false;
        this.lastAction = VRInput.LongSwipeAction.NO_SWIPE;
        this.LongSlidAction = VRInput.LongSwipeAction.NO_SWIPE;
      }
      // Keyboard axes fill in only when no pointer swipe was found this frame.
      if (direction == VRInput.SwipeDirection.NONE)
        direction = this.DetectKeyboardEmulatedSwipe();
      if (this.OnSwipe != null)
        this.OnSwipe(direction);
      if (Input.GetButtonUp("Fire1") && this.OnUp != null)
        this.OnUp();
      if (!Input.GetButtonDown("Cancel") || this.OnCancel == null)
        return;
      this.OnCancel();
    }

    /// <summary>
    /// Direction of the frame-to-frame move; even a one-pixel step gives a direction.
    /// </summary>
    private VRInput.SwipeDirection DetectSwiping(Vector2 currentPos, Vector2 lastPos)
    {
      return this.JudgeDirection((currentPos - lastPos).normalized);
    }

    /// <summary>
    /// Swipe from the anchor to the release point, where anything under 25 px counts as no swipe.
    /// Example: down (100,100) and up (100,140) is 40 px and normalizes to (0,1), so the result is
    /// UP.
    /// </summary>
    private VRInput.SwipeDirection DetectSwipe()
    {
      Vector2 swipeData = this.m_MouseUpPosition - this.m_MouseDownPosition;
      return swipeData.magnitude < 25.0 ? VRInput.SwipeDirection.NONE : this.JudgeDirection(swipeData.normalized);
    }

    /// <summary>
    /// Classifies a unit vector. At unit length both components cannot reach 0.71, since 0.71² +
    /// 0.71² &gt; 1, so only the zero vector yields NONE. Near 45° the vertical tests win: (0.707,
    /// 0.707) gives UP and (0.6, -0.8) gives DOWN.
    /// </summary>
    private VRInput.SwipeDirection JudgeDirection(Vector2 swipeData)
    {
      bool nearlyVertical = Mathf.Abs(swipeData.x) < this.m_SwipeWidth;
      bool nearlyHorizontal = Mathf.Abs(swipeData.y) < this.m_SwipeWidth;
      if (swipeData.y > 0.0 && nearlyVertical)
        return VRInput.SwipeDirection.UP;
      if (swipeData.y < 0.0 && nearlyVertical)
        return VRInput.SwipeDirection.DOWN;
      if (swipeData.x > 0.0 && nearlyHorizontal)
        return VRInput.SwipeDirection.RIGHT;
      return swipeData.x < 0.0 && nearlyHorizontal ? VRInput.SwipeDirection.LEFT : VRInput.SwipeDirection.NONE;
    }

    /// <summary>
    /// Same thresholds as JudgeDirection with a rotated mapping: upward gives LEFT, downward gives
    /// RIGHT, rightward gives DOWN and leftward gives UP.
    /// </summary>
    private VRInput.SwipeDirection JudgeDirectionCoocaa(Vector2 swipeData)
    {
      bool nearlyVertical = Mathf.Abs(swipeData.x) < this.m_SwipeWidth;
      bool nearlyHorizontal = Mathf.Abs(swipeData.y) < this.m_SwipeWidth;
      if (swipeData.y > 0.0 && nearlyVertical)
        return VRInput.SwipeDirection.LEFT;
      if (swipeData.y < 0.0 && nearlyVertical)
        return VRInput.SwipeDirection.RIGHT;
      if (swipeData.x > 0.0 && nearlyHorizontal)
        return VRInput.SwipeDirection.DOWN;
      return swipeData.x < 0.0 && nearlyHorizontal ? VRInput.SwipeDirection.UP : VRInput.SwipeDirection.NONE;
    }

    /// <summary>
    /// Edge-triggered: a direction is returned only on the call where an axis moves off zero, so
    /// holding a key gives one swipe. Vertical is tested before horizontal. Example: vertical 0 and
    /// then 0.05 gives UP once, and 0.1 on the next call gives NONE.
    /// </summary>
    private VRInput.SwipeDirection DetectKeyboardEmulatedSwipe()
    {
      float horizontal = Input.GetAxis("Horizontal");
      float vertical = Input.GetAxis("Vertical");
      bool horizontalWasZero = Mathf.Abs(this.m_LastHorizontalValue) < Single.Epsilon;
      bool verticalWasZero = Mathf.Abs(this.m_LastVerticalValue) < Single.Epsilon;
      this.m_LastHorizontalValue = horizontal;
      this.m_LastVerticalValue = vertical;
      if (vertical > 0.0 && verticalWasZero)
        return VRInput.SwipeDirection.UP;
      if (vertical < 0.0 && verticalWasZero)
        return VRInput.SwipeDirection.DOWN;
      if (horizontal > 0.0 && horizontalWasZero)
        return VRInput.SwipeDirection.RIGHT;
      return horizontal < 0.0 && horizontalWasZero ? VRInput.SwipeDirection.LEFT : VRInput.SwipeDirection.NONE;
    }

    /// <summary>
    /// True once an axis has been locked for the current press.
    /// </summary>
    private bool isLongSwipe()
    {
      return this.IsLongSwipeLR() || this.IsLongSwipeUD();
    }

    private bool IsLongSwipeUD()
    {
      return this.LongSlidAction == VRInput.LongSwipeAction.LONG_SWIPE_DOWN || this.LongSlidAction == VRInput.LongSwipeAction.LONG_SWIPE_UP;
    }

    private bool IsLongSwipeLR()
    {
      return this.LongSlidAction == VRInput.LongSwipeAction.LONG_SWIPE_LEFT || this.LongSlidAction == VRInput.LongSwipeAction.LONG_SWIPE_RIGHT;
    }

    /// <summary>
    /// Called on each pressed frame. After 0.8 s and 45 px from the anchor, it gets the direction
    /// and then the band; that order matters because the band is measured on the axis that
    /// GetCurrentDirection locks. A new direction is returned at once. The same direction and band
    /// repeats once m_TargetSendTime passes, and a band change returns nothing and reschedules.
    /// Example: held 1 s with the pointer 120 px right locks left/right; 120 px is GENERAL_SLID, so
    /// LONG_SWIPE_RIGHT goes out now and again every 0.4 s.
    /// </summary>
    private VRInput.LongSwipeAction getLongSwipeAction()
    {
      if ((double) Time.time - (double) this.m_MouseDownTime > 0.800000011920929)
      {
        Vector2 originData = (Vector2) Input.mousePosition - this.m_MouseDownPosition;
        if (originData.magnitude < 45.0)
          return VRInput.LongSwipeAction.NO_SWIPE;
        VRInput.LongSwipeAction currentDirection = this.GetCurrentDirection(originData);
        VRInput.SLIDESTATE currentSlidState = this.GetCurrentSLidState(originData);
        if (currentDirection == this.lastAction && this.LastSlidState == currentSlidState)
        {
          if (Time.time >= this.m_TargetSendTime && this.isLongSwipe())
          {
            this.CalTargetSendTime(originData, currentSlidState, false);
            this.lastAction = currentDirection;
            return currentDirection;
          }
        }
        else
        {
          if (currentDirection != this.lastAction)
          {
            this.CalTargetSendTime(originData, currentSlidState, false);
            this.lastAction = currentDirection;
            return this.lastAction;
          }
          // Band changed with the same direction: moving into LOW_SLID waits its own 1.8 s, and
          // any other band waits FAST_SLID_TIME before the next repeat.
          if (currentSlidState != VRInput.SLIDESTATE.LOW_SLID)
            this.CalTargetSendTime(originData, currentSlidState, true);
          else
            this.CalTargetSendTime(originData, currentSlidState, false);
        }
      }
      return VRInput.LongSwipeAction.NO_SWIPE;
    }

    /// <summary>
    /// Once locked, only the locked axis is read, with a ±45 px dead zone that yields NO_SWIPE.
    /// Example: locked left/right with offset (-60, 200) gives LONG_SWIPE_LEFT, even though the
    /// move is mostly vertical. Before locking, a move past 45 px on either axis is classified by
    /// JudgeDirection and stored as the lock.
    /// </summary>
    private VRInput.LongSwipeAction GetCurrentDirection(Vector2 originData)
    {
      if (this.isLongSwipe())
      {
        if (this.IsLongSwipeLR())
        {
          if (originData.x < -45.0)
            return VRInput.LongSwipeAction.LONG_SWIPE_LEFT;
          return originData.x > 45.0 ? VRInput.LongSwipeAction.LONG_SWIPE_RIGHT : VRInput.LongSwipeAction.NO_SWIPE;
        }
        if (originData.y > 45.0)
          return VRInput.LongSwipeAction.LONG_SWIPE_UP;
        return originData.y < -45.0 ? VRInput.LongSwipeAction.LONG_SWIPE_DOWN : VRInput.LongSwipeAction.NO_SWIPE;
      }
      if (Math.Abs(originData.x) > 45.0 || Math.Abs(originData.y) > 45.0)
      {
        switch (this.JudgeDirection(originData.normalized))
        {
          case VRInput.SwipeDirection.NONE:
            this.LongSlidAction = VRInput.LongSwipeAction.NO_SWIPE;
            break;
          case VRInput.SwipeDirection.UP:
            this.LongSlidAction = VRInput.LongSwipeAction.LONG_SWIPE_UP;
            break;
          case VRInput.SwipeDirection.DOWN:
            this.LongSlidAction = VRInput.LongSwipeAction.LONG_SWIPE_DOWN;
            break;
          case VRInput.SwipeDirection.LEFT:
            this.LongSlidAction = VRInput.LongSwipeAction.LONG_SWIPE_LEFT;
            break;
          case VRInput.SwipeDirection.RIGHT:
            this.LongSlidAction = VRInput.LongSwipeAction.LONG_SWIPE_RIGHT;
            break;
        }
        return this.LongSlidAction;
      }
      return VRInput.LongSwipeAction.NO_SWIPE;
    }

    /// <summary>
    /// TimeInterval is recomputed only when the band changes, and NO_SLID gives 0. With IsDelay,
    /// the next send waits FAST_SLID_TIME whatever the band is.
    /// </summary>
    private void CalTargetSendTime(Vector2 originData, VRInput.SLIDESTATE slidState, bool IsDelay = false)
    {
      if (this.LastSlidState != slidState)
      {
        switch (slidState)
        {
          case VRInput.SLIDESTATE.FAST_SLID:
            this.TimeInterval = FAST_SLID_TIME;
            break;
          case VRInput.SLIDESTATE.GENERAL_SLID:
            this.TimeInterval = GENERAL_SLID_TIME;
            break;
          case VRInput.SLIDESTATE.LOW_SLID:
            this.TimeInterval = SLOW_SLID_TIME;
            break;
          default:
            this.TimeInterval = 0.0f;
            break;
        }
        this.LastSlidState = slidState;
      }
      if (IsDelay)
        this.m_TargetSendTime = Time.time + FAST_SLID_TIME;
      else
        this.m_TargetSendTime = Time.time + this.TimeInterval;
    }

    /// <summary>
    /// Distance along the locked axis, banded as: under 45 px NO_SLID, under 105 LOW_SLID, under
    /// 150 GENERAL_SLID, otherwise FAST_SLID; with no lock the result is NO_SLID. Past 200 px the
    /// anchor is pulled along, which keeps the measured distance near 200. Example: anchor x 100
    /// and pointer x 350 give an offset of 250, which is FAST_SLID this frame, and the anchor moves
    /// to 150.
    /// </summary>
    private VRInput.SLIDESTATE GetCurrentSLidState(Vector2 originData)
    {
      float offset = 0.0f;
      if (this.IsLongSwipeLR())
      {
        offset = Math.Abs(originData.x);
        if (offset >= 200.0)
        {
          if (originData.x < 0.0)
            this.m_MouseDownPosition.x -= offset - 200f;
          else
            this.m_MouseDownPosition.x += offset - 200f;
        }
      }
      else if (this.IsLongSwipeUD())
      {
        offset = Math.Abs(originData.y);
        if (offset >= 200.0)
        {
          if (originData.y < 0.0)
            this.m_MouseDownPosition.y -= offset - 200f;
          else
            this.m_MouseDownPosition.y += offset - 200f;
        }
      }
      if (offset < 45.0)
        return VRInput.SLIDESTATE.NO_SLID;
      if (offset < 105.0)
        return VRInput.SLIDESTATE.LOW_SLID;
      return offset < 150.0 ? VRInput.SLIDESTATE.GENERAL_SLID : VRInput.SLIDESTATE.FAST_SLID;
    }

    /// <summary>
    /// ViveInput path: touch down stores the start from InputManager's touch position, each
    /// touching frame stores the current pad position, and touch up classifies the swipe. A trigger
    /// release raises OnClick only when no swipe came this frame, and OnSwipe is skipped on that
    /// frame.
    /// </summary>
    private void CheckInputVive()
    {
      VRInput.SwipeDirection direction = VRInput.SwipeDirection.NONE;
      if (SingletonMono<ViveInput>.Instance.GetRightTouchpadTouchDown())
        this.m_MouseDownPosition = new Vector2(InputManager.ControllerState.TouchPosition.x, InputManager.ControllerState.TouchPosition.y);
      if (SingletonMono<ViveInput>.Instance.GetRightTouchpadTouchingDown())
        this.m_MouseUpPosition = new Vector2(SingletonMono<ViveInput>.Instance.GetRightTouchpadPos().x, SingletonMono<ViveInput>.Instance.GetRightTouchpadPos().y);
      if (SingletonMono<ViveInput>.Instance.GetRightTouchpadTouchUp())
        direction = this.DetectSwipeVive();
      if (SingletonMono<ViveInput>.Instance.GetLeftTriggerPressUp() || SingletonMono<ViveInput>.Instance.GetRightTriggerPressUp())
      {
        if (this.OnClick != null && direction == VRInput.SwipeDirection.NONE)
          this.OnClick();
        this.m_LastMouseUpTime = Time.time;
      }
      else if (this.OnSwipe != null)
        this.OnSwipe(direction);
      if (!Input.GetButtonDown("Cancel") || this.OnCancel == null)
        return;
      this.OnCancel();
    }

    /// <summary>
    /// The swipe must be at least 0.13 in pad units. Vertical wins when |y| &gt; |x|, or when |y|
    /// &gt; 0.4 with |x| &lt; 0.7. The pad's y sign is inverted, so (0.65, 0.76) gives DOWN.
    /// </summary>
    private VRInput.SwipeDirection DetectSwipeVive()
    {
      Vector2 swipeData = this.m_MouseUpPosition - this.m_MouseDownPosition;
      if (swipeData.magnitude < 0.13)
        return VRInput.SwipeDirection.NONE;
      Vector2 normalized = swipeData.normalized;
      bool nearlyVertical = Mathf.Abs(normalized.x) < Mathf.Abs(normalized.y) || Mathf.Abs(normalized.y) > 0.4 && Mathf.Abs(normalized.x) < 0.7;
      bool nearlyHorizontal = Mathf.Abs(normalized.x) > Mathf.Abs(normalized.y);
      if (normalized.y > 0.0 && nearlyVertical)
        return VRInput.SwipeDirection.DOWN;
      if (normalized.y < 0.0 && nearlyVertical)
        return VRInput.SwipeDirection.UP;
      if (normalized.x > 0.0 && nearlyHorizontal)
        return VRInput.SwipeDirection.RIGHT;
      return normalized.x < 0.0 && nearlyHorizontal ? VRInput.SwipeDirection.LEFT : VRInput.SwipeDirection.NONE;
    }

    private void CheckInputOculus()
    {
    }

    /// <summary>
    /// Finds the object named Controller and hands it, with the scene's VREyeRaycaster, to the
    /// adapter, then starts on the helmet raycaster with the controller hidden. With two or more
    /// valid indices the second one is used, otherwise the first: [0, 1] picks 1 and [3] picks 3.
    /// No handle or no indices leaves m_huaweiController null, which makes CheckInputHuawei do
    /// nothing.
    /// </summary>
    private void InitHuaweiController()
    {
      this.m_controller = GameObject.Find("Controller");
      VRHuaweiAdapter huaweiAdapter = PlatformManager.instance as VRHuaweiAdapter;
      huaweiAdapter.Controller = this.m_controller;
      huaweiAdapter.EyeRayCaster = UnityEngine.Object.FindObjectOfType<VREyeRaycaster>();
      PlatformManager.instance.SwitchRayCaster(RayCasterType.RAY_CASTER_HELMET);
      PlatformManager.instance.HideController();
      HVRCORE.IControllerHandle controllerHandle = HVRCORE.HvrApi.GetControllerHandle();
      if (controllerHandle == null)
        return;
      int[] validIndices = controllerHandle.GetValidIndices();
      if (validIndices == null || validIndices.Length <= 0)
        return;
      this.m_huaweiController = controllerHandle.GetControllerByIndex(validIndices[Math.Min(1, validIndices.Length - 1)]);
    }

    /// <summary>
    /// Each frame the raycaster follows connection status: the helmet raycaster when not connected,
    /// the controller raycaster when connected.
    /// </summary>
    private void CheckInputHuawei()
    {
      if (this.m_huaweiController == null)
        return;
      if (this.m_huaweiController.GetControllerStatus() != HVRCORE.ControllerStatus.kConnected)
      {
        PlatformManager.instance.SwitchRayCaster(RayCasterType.RAY_CASTER_HELMET);
      }
      else
      {
        PlatformManager.instance.SwitchRayCaster(RayCasterType.RAY_CASTER_CONTROLLER);
        // The first connected frame only recenters. Later frames place the controller at x = -0.2
        // in left-hand mode or 0.2 otherwise, keeping y and z, and then read input.
        if (!this.m_isHuaweiControllerReset)
        {
          this.m_huaweiController.ResetCenter();
          this.m_isHuaweiControllerReset = true;
        }
        else
        {
          if (HVRCORE.HvrApi.GetControllerHandle().IsLeftHandMode())
            this.m_controller.transform.position = new Vector3(-0.2f, this.m_controller.transform.position.y, this.m_controller.transform.position.z);
          else
            this.m_controller.transform.position = new Vector3(0.2f, this.m_controller.transform.position.y, this.m_controller.transform.position.z);
          this.CheckInputByCertainController(this.m_huaweiController);
        }
      }
    }

    /// <summary>
    /// Reads the controller only while it is available. Touchpad swipes are checked in the order
    /// up, down, left, right. The first match goes to OnSwiping and later to OnSwipe, which is
    /// raised on every such frame, even with NONE.
    /// </summary>
    private void CheckInputByCertainController(HVRCORE.IController controller)
    {
      if (!controller.IsAvailable())
        return;
      VRInput.SwipeDirection direction = VRInput.SwipeDirection.NONE;
      if (controller.IsTouchpadSwipeUp())
        direction = VRInput.SwipeDirection.UP;
      else if (controller.IsTouchpadSwipeDown())
        direction = VRInput.SwipeDirection.DOWN;
      else if (controller.IsTouchpadSwipeLeft())
        direction = VRInput.SwipeDirection.LEFT;
      else if (controller.IsTouchpadSwipeRight())
        direction = VRInput.SwipeDirection.RIGHT;
      if (direction != VRInput.SwipeDirection.NONE && this.OnSwiping != null)
        this.OnSwiping(direction);
      // Volume moves in steps of 0.067, clamped to 0–1; for example, 0.95 + 0.067 = 1.017 becomes
      // 1.
      if (controller.IsButtonUp(HVRCORE.ButtonType.kVolumeAddKey))
      {
        float currentVolume = GalnetixAudioManager.Instance.getCurrentVolume();
        Debug.Log("当前的音量是：" + currentVolume.ToString());
        float volume = Math.Min(currentVolume + 0.067f, 1f);
        Debug.Log("变化后的音量是：" + volume.ToString());
        GalnetixAudioManager.Instance.setVolume(volume);
      }
      if (controller.IsButtonUp(HVRCORE.ButtonType.kVolumeDecrementKey))
      {
        float currentVolume = GalnetixAudioManager.Instance.getCurrentVolume();
        Debug.Log("当前的音量是：" + currentVolume.ToString());
        float volume = Math.Max(currentVolume - 0.067f, 0.0f);
        Debug.Log("变化后的音量是：" + volume.ToString());
        GalnetixAudioManager.Instance.setVolume(volume);
      }
      if (controller.IsTouchpadTouchDown())
      {
        if (this.OnDown != null)
          this.OnDown();
        controller.GetTouchpadTouchPos(ref this.m_MouseDownPosition);
      }
      // This check runs before the touch-up block updates m_LastMouseUpTime, so a touchpad click
      // within m_DoubleClickTime of the previous touch release is dropped. Example: a release at
      // 2.0 s and a click at 2.2 s give no OnClick.
      if (controller.IsButtonUp(HVRCORE.ButtonType.kTouchpad) && (double) Time.time - (double) this.m_LastMouseUpTime >= (double) this.m_DoubleClickTime)
      {
        if (this.OnClick != null)
          this.OnClick();
      }
      // A touch release clears the same press and long-swipe fields as a pointer release.
      if (controller.IsTouchpadTouchUp())
      {
        controller.GetTouchpadTouchPos(ref this.m_MouseUpPosition);
        if (this.OnUp != null)
          this.OnUp();
        this.m_LastMouseUpTime = Time.time;
        this.m_MouseIsPress = false;
        this.lastAction = VRInput.LongSwipeAction.NO_SWIPE;
        this.LongSlidAction = VRInput.LongSwipeAction.NO_SWIPE;
      }
      if (this.OnSwipe != null)
        this.OnSwipe(direction);
      if (controller.IsButtonDown(HVRCORE.ButtonType.kApp))
        this.backBtnDownTimestemp = DateTime.UtcNow;
      // A press under 1500 ms counts as back. For example, 900 ms raises OnCancel, or sets
      // isBackBtnClicked when there are no subscribers; longer presses do nothing here.
      if (controller.IsButtonUp(HVRCORE.ButtonType.kApp))
      {
        TimeSpan timeSpan = DateTime.UtcNow - this.backBtnDownTimestemp;
        long pressMillis = timeSpan.Seconds * 1000 + timeSpan.Milliseconds;
        Debug.Log("点击的时长是：" + pressMillis.ToString());
        if (pressMillis < 1500L)
        {
          if (this.OnCancel != null)
            this.OnCancel();
          else
            this.isBackBtnClicked = true;
        }
      }
      // Copies the controller's posture rotation onto the Controller object on each available
      // frame.
      controller.GetPosture(ref this.m_posture);
      this.m_controller.transform.rotation = this.m_posture.rotation;
    }

    /// <summary>
    /// Lets other components raise OnNothingClick; it does nothing when there are no subscribers.
    /// </summary>
    public void TriggerNothingClick()
    {
      if (this.OnNothingClick == null)
        return;
      this.OnNothingClick();
    }

    public void TriggerNothingDoubleClick()
    {
      if (this.OnNothingDoubleClick == null)
        return;
      this.OnNothingDoubleClick();
    }

    /// <summary>
    /// Mojing input path, with one action per frame in priority order: OK or A clicks, C or B
    /// cancels, MENU or X resets sensor orientation, and arrow buttons map to the opposite swipe
    /// (UP gives DOWN, LEFT gives RIGHT). OnSwipe is raised every frame, with NONE when no arrow
    /// was released.
    /// </summary>
    private void CheckInputBaofengMJ()
    {
      VRInput.SwipeDirection direction = VRInput.SwipeDirection.NONE;
      if (MojingSample.CrossPlatformInput.CrossPlatformInputManager.GetButtonUp("OK") || MojingSample.CrossPlatformInput.CrossPlatformInputManager.GetButtonUp("A"))
      {
        if (this.OnClick != null)
          this.OnClick();
      }
      else if (MojingSample.CrossPlatformInput.CrossPlatformInputManager.GetButtonUp("C") || MojingSample.CrossPlatformInput.CrossPlatformInputManager.GetButtonUp("B"))
      {
        if (this.OnCancel != null)
          this.OnCancel();
      }
      else if (MojingSample.CrossPlatformInput.CrossPlatformInputManager.GetButtonUp("MENU") || MojingSample.CrossPlatformInput.CrossPlatformInputManager.GetButtonUp("X"))
        MojingSDK.Unity_ResetSensorOrientation();
      else if (MojingSample.CrossPlatformInput.CrossPlatformInputManager.GetButtonUp("UP"))
        direction = VRInput.SwipeDirection.DOWN;
      else if (MojingSample.CrossPlatformInput.CrossPlatformInputManager.GetButtonUp("DOWN"))
        direction = VRInput.SwipeDirection.UP;
      else if (MojingSample.CrossPlatformInput.CrossPlatformInputManager.GetButtonUp("LEFT"))
        direction = VRInput.SwipeDirection.RIGHT;
      else if (MojingSample.CrossPlatformInput.CrossPlatformInputManager.GetButtonUp("RIGHT"))
        direction = VRInput.SwipeDirection.LEFT;
      if (this.OnSwipe == null)
        return;
      this.OnSwipe(direction);
    }

    private void OnDestroy()
    {
      this.OnSwipe = null;
      this.OnClick = null;
      this.OnDoubleClick = null;
      this.OnDown = null;
      this.OnUp = null;
      this.OnLongSwipe = null;
      this.OnCancel = null;
      this.OnNothingClick = null;
    }

    /// <summary>
    /// NONE means nothing was detected, and OnSwipe carries it on most frames.
    /// </summary>
    public enum SwipeDirection
    {
      NONE = 0,
      UP = 1,
      DOWN = 2,
      LEFT = 3,
      RIGHT = 4,
    }

    /// <summary>
    /// LONG_LF_CANCEL and LONG_UD_CANCEL end a locked left/right or up/down long swipe on release.
    /// </summary>
    public enum LongSwipeAction
    {
      NO_SWIPE,
      CHECK_READY,
      LONG_SWIPE_UP,
      LONG_SWIPE_DOWN,
      LONG_SWIPE_LEFT,
      LONG_SWIPE_RIGHT,
      LONG_CLICK,
      LONG_LF_CANCEL,
      LONG_UD_CANCEL,
    }

    /// <summary>
    /// Distance bands from GetCurrentSLidState. LOW_SLID is the nearest band after movement starts
    /// and repeats slowest; FAST_SLID is the farthest and repeats fastest.
    /// </summary>
    public enum SLIDESTATE
    {
      NO_SLID,
      FAST_SLID,
      GENERAL_SLID,
      LOW_SLID,
    }
  }
}
