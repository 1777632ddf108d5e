/*
 * Drives a VR gaze button's feedback through the over, out and click events of a
 * VRInteractiveItem. Initialization subscribes to those events, derives per-state alpha levels and
 * records the starting colors of the optional icon, text and canvas group. Colliders stay off
 * until a re-enable 0.2 s after Awake. Gazing in tweens the button toward the viewer, swaps
 * sprites, raises alpha and shows a loading circle. If the gaze holds for
 * GazeCirclePanel.GAZE_DURATION, HandleClickEvent fires the item's Click, once or repeatedly when
 * isLoop is set. Gazing out reverses the visuals, and SetEnable/SetDisable switch the disabled
 * look and the colliders.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
[RequireComponent(typeof(VRInteractiveItem))]
public class YKVRButton : MonoBehaviour
{
    /// <summary>
    /// InitOriginValue gives NO_BACKGROUND a normal alpha of 0 and ALPHA_BACKGROUD a normal alpha
    /// of AlphaStep; NORMAL may not use LerpAlpha.
    /// </summary>
    public enum ButtonType
    {
        NORMAL,
        NO_BACKGROUND,
        ALPHA_BACKGROUD
    }

    [Tooltip("按钮类型,正常一个图片的按钮,初始状态没有背板,初始状态有透明背板")]
    public ButtonType buttonType;
    public bool LerpSprite = false;
    public bool LerpAlpha = true;
    public bool LerpPosition = true;

    public bool isDisable = false;

    /// <summary>
    /// Added once per state: ALPHA_BACKGROUD with 0.1 gives normal/hover/click alphas 0.1/0.2/0.3,
    /// NO_BACKGROUND gives 0/0.1/0.2.
    /// </summary>
    public float AlphaStep = 0.1f;
    public Sprite NormalImg;
    public Sprite HoverImg;
    public Sprite ClickImg;
    public Sprite DisableImg;

    /// <summary>
    /// Overwritten by InitOriginValue whenever LerpAlpha is on, so inspector values for these three
    /// colors are not used then.
    /// </summary>
    [HideInInspector]
    public Color NormalColor;
    [HideInInspector]
    public Color HoverColor;
    [HideInInspector]
    public Color ClickColor;
    [Tooltip("委托管理的icon，无论初始什么透明度，hover都变1")]
    public Image ButtonIcon;

    private Color InitIconColor;
    [Tooltip("委托管理的text，无论初始什么透明度，hover都变1")]
    public Text ButtonText;
    [Tooltip("对CanvasGroup内容统一管理，初始值为CavInitValue，hover变1")]
    public CanvasGroup CavGroup;

    private float InitCanvasValue;
    private Color InitTextColor;

    /// <summary>
    /// Fraction of the head-to-button distance the button moves toward the viewer on hover; click
    /// moves twice as far.
    /// </summary>
    private const float PositionStep = 0.02f;

    public bool Pro2Button = false;

    /// <summary>
    /// Pro2Button step, used for both the hover and the click offset.
    /// </summary>
    private const float PositionStepPro2 = 1 / 8f;
    private const float Duration = 0.4f;
    public Image ImageDisplay;

    private VRInteractiveItem interactiveItem;
    private Vector3 normalPosition;
    private Vector3 hoverPosition;
    private Vector3 clickPosition;

    /// <summary>
    /// Set through setHideHover; it skips the hover visuals but not the gaze circle or the timed
    /// click.
    /// </summary>
    private bool isHideHover = false;
    public bool isCenter;
    public bool isLoop;
    public float GazeScale = 0.003f;
    /// <summary>
    /// Loading circle scale saved on gaze-in and restored on gaze-out, because SetLoadingTrue
    /// overwrites it with GazeScale.
    /// </summary>
    private Vector3 originScale;
    private bool isHover = false;
    /// <summary>
    /// isInitDone keeps InitOriginValue, and its event subscriptions, to a single run even when
    /// SetEnable/SetDisable come before Awake; isInit marks that ResetPosition has computed the
    /// tween targets.
    /// </summary>
    private bool isInitDone = false;
    private bool isInit = false;

    /// <summary>
    /// Editor callback when the component is added or reset: it guarantees the VRInteractiveItem
    /// and takes the Image's sprite as NormalImg.
    /// </summary>
    void Reset(){
        if(!gameObject.GetComponent<VRInteractiveItem>())
            gameObject.AddComponent<VRInteractiveItem>();
        if (gameObject.GetComponent<Image>()){
            ImageDisplay = gameObject.GetComponent<Image>();
            NormalImg = ImageDisplay.sprite;}
        else{
            ImageDisplay = null;
        }
    }

    /// <summary>
    /// Covers only Colliders on this GameObject, not on its children.
    /// </summary>
    public void DisableCollider()
    {
        Collider[] collider = this.GetComponents<Collider>();
        foreach (Collider c in collider)
        {
            c.enabled = false;
        }
    }

    void EnableCollider()
    {
        Collider[] collider = this.GetComponents<Collider>();
        foreach (Collider c in collider)
        {
            c.enabled = true;
        }
    }

    /// <summary>
    /// Called by name 0.2 s after Awake; a button that was disabled meanwhile keeps its colliders
    /// off.
    /// </summary>
    void InvokeEnableCollider()
    {
        if (!isDisable)
            EnableCollider();
    }
    void Awake()
    {
        if (!isInitDone)
            InitOriginValue();
        Invoke("InvokeEnableCollider", .2f);

    }

    /// <summary>
    /// While hovered, a centered button pins the shared loading circle to its own pose, pushed 0.2
    /// units along its local -z.
    /// </summary>
    void Update()
    {
        if(GazeCirclePanel.NeedShowGaze)
        {
            if(isCenter&&isHover)
            {
                CircleControl.Instance.loadingCircleWhite.transform.position = gameObject.transform.position;
                CircleControl.Instance.loadingCircleWhite.transform.rotation = gameObject.transform.rotation;
                CircleControl.Instance.loadingCircleWhite.transform.Translate(new Vector3(0,0,-.2f), Space.Self);
            }
        }
    }

    /// <summary>
    /// Order matters: colliders go off first, and the event handlers are attached before any alpha
    /// or sprite setup. A NORMAL button with LerpAlpha logs an error and switches LerpAlpha off.
    /// </summary>
    void InitOriginValue()
    {
        DisableCollider();
        interactiveItem = GetComponent<VRInteractiveItem>();
        interactiveItem.OnOver += OnGazeIn;
        interactiveItem.OnOut += OnGazeOut;
        interactiveItem.OnClick += OnClick;
        if (ImageDisplay == null)
        {
            ImageDisplay = gameObject.GetComponent<Image>();
        }
        if (LerpAlpha)
        {
            if (buttonType == ButtonType.NO_BACKGROUND)
            {
                NormalColor = new Color(1, 1, 1, 0);
            }
            else if (buttonType == ButtonType.ALPHA_BACKGROUD)
            {
                NormalColor = new Color(1, 1, 1, AlphaStep);
            }
            else
            {
                Debug.LogError("如果type为NORMAL， 不应该使lerpAlpha为true");
                LerpAlpha = false;
            }
            HoverColor = new Color(1, 1, 1, NormalColor.a + AlphaStep);
            ClickColor = new Color(1, 1, 1, HoverColor.a + AlphaStep);
        }
        // With no NormalImg set, the Image's current sprite is adopted so that gaze-out has a
        // sprite to restore.
        if (NormalImg != null)
        {
            ImageDisplay.sprite = NormalImg;
        }
        else if (ImageDisplay != null)
        {
            NormalImg = ImageDisplay.sprite;
        }
        // A normal alpha of 0 (NO_BACKGROUND) disables the Image right away through
        // checkImageDisplay.
        if (LerpAlpha)
        {
            ImageDisplay.color = NormalColor;
            checkImageDisplay(ImageDisplay);
        }

        // Starting colors and canvas alpha are recorded so gaze-out and SetEnable can return to
        // them.
        if (ButtonIcon != null)
        {
            InitIconColor = ButtonIcon.color;
        }

        if (ButtonText != null)
        {
            InitTextColor = ButtonText.color;
        }

        if (CavGroup != null)
        {
            InitCanvasValue = CavGroup.alpha;
        }

        isInitDone = true;
    }


    /// <summary>
    /// The sprite, isDisable and colliders are restored only when LerpSprite is on. DOComplete ends
    /// any running canvas fade before the 0.3 s fade back to the recorded alpha starts.
    /// </summary>
    public void SetEnable()
    {
        if (!isInitDone)
        {
            InitOriginValue();
        }
        if (ImageDisplay != null && LerpSprite)
        {
            ImageDisplay.sprite = NormalImg;
            isDisable = false;
            EnableCollider();
        }
        if (ButtonText != null)
        {
            ButtonText.color = InitTextColor;
        }
        if (CavGroup != null)
        {
            CavGroup.DOComplete();
            CavGroup.DOFade(InitCanvasValue, .3f);
        }
    }

    /// <summary>
    /// Same look as SetDisable, but colliders and the canvas group are left alone.
    /// </summary>
    public void SetDisableWithoutCollider()
    {
        if (ImageDisplay != null && LerpSprite)
        {
            ImageDisplay.sprite = DisableImg;
            isDisable = true;
        }
        if (ButtonText != null)
        {
            ButtonText.color = new Color(InitTextColor.r, InitTextColor.g, InitTextColor.b, 1);
        }
    }

    /// <summary>
    /// Like SetEnable, the disabled sprite, flag and collider change apply only with LerpSprite.
    /// Text and canvas group go to full opacity.
    /// </summary>
    public void SetDisable()
    {
        if (!isInitDone)
        {
            InitOriginValue();
        }
        if (ImageDisplay != null && LerpSprite)
        {
            ImageDisplay.sprite = DisableImg;
            isDisable = true;
            DisableCollider();
        }
        if (ButtonText != null)
        {
            ButtonText.color = new Color(InitTextColor.r, InitTextColor.g, InitTextColor.b, 1);
        }
        if (CavGroup != null)
        {
            CavGroup.DOComplete();
            CavGroup.DOFade(1, .3f);
        }
    }

    /// <summary>
    /// Finishes any transform tween first so the current position is the rest position. It then
    /// places hover and click points on the line from the head to the button. For a button 2 m away
    /// with PositionStep 0.02, hover is 4 cm closer and click 8 cm closer; Pro2Button puts both 25
    /// cm closer.
    /// </summary>
    void ResetPosition()
    {
        Vector3 headPos = PlatformManager.instance.getTrackingCameraTransform().position;
        transform.DOComplete();

        if (Pro2Button)
        {
            normalPosition = gameObject.transform.position;
            float normalDistance = Vector3.Distance(headPos, normalPosition);
            hoverPosition = Vector3.Lerp(headPos,
                normalPosition,
                1 - PositionStepPro2);
            clickPosition = Vector3.Lerp(headPos,
                normalPosition,
                1 - PositionStepPro2);
            // Stored in parent space because DoLerpPosition tweens localPosition.
            normalPosition = transform.parent.InverseTransformPoint(normalPosition);
            hoverPosition = transform.parent.InverseTransformPoint(hoverPosition);
            clickPosition = transform.parent.InverseTransformPoint(clickPosition);
        }
        else
        {
            normalPosition = gameObject.transform.position;
            float normalDistance = Vector3.Distance(headPos, normalPosition);
            hoverPosition = Vector3.Lerp(headPos,
                normalPosition,
                1 - PositionStep);
            clickPosition = Vector3.Lerp(headPos,
                normalPosition,
                1 - PositionStep * 2);
            normalPosition = transform.parent.InverseTransformPoint(normalPosition);
            hoverPosition = transform.parent.InverseTransformPoint(hoverPosition);
            clickPosition = transform.parent.InverseTransformPoint(clickPosition);
        }
    }

    /// <summary>
    /// The click tween needs the targets from a first hover (isInit). With gaze enabled, a click
    /// restarts the gaze countdown through ResetCircle.
    /// </summary>
    void OnClick()
    {
        if (isDisable)
        {
            DisableCollider();
            return;
        }
        if (LerpPosition && isInit)
        {
            DoLerpPosition(clickPosition, 0.2f, true);
        }
        if (LerpSprite)
        {
            DoLerpImg(ClickImg, .01f);
        }
        if (LerpAlpha)
        {
            DoLerpColor(ClickColor, 0.2f, true);
        }
        if(GazeCirclePanel.NeedShowGaze)
        {
            ResetCircle();
        }
    }
    /// <summary>
    /// Cancelling first means the new countdown starts from zero rather than adding a second
    /// pending click.
    /// </summary>
    public void ResetCircle()
    {
        CancelInvoke("HandleClickEvent");
        CircleControl.Instance.loadingCircleWhite.GetComponent<GazeAnimation>().Reset();
        if (isLoop)
        {
            InvokeRepeating("HandleClickEvent", GazeCirclePanel.GAZE_DURATION, GazeCirclePanel.GAZE_DURATION);
        }
        else
            Invoke("HandleClickEvent", GazeCirclePanel.GAZE_DURATION);
    }

    /// <summary>
    /// Gaze timing runs before the isHideHover and isDisable checks, so even hidden-hover or
    /// disabled buttons show the circle and schedule HandleClickEvent.
    /// </summary>
    void OnGazeIn()
    {
        if(GazeCirclePanel.NeedShowGaze)
        {
            if (CircleControl.Instance != null)
            {
                isHover = true;
                originScale = CircleControl.Instance.loadingCircleWhite.transform.localScale;
                SetLoadingTrue();
                if (isLoop)
                    InvokeRepeating("HandleClickEvent", GazeCirclePanel.GAZE_DURATION, GazeCirclePanel.GAZE_DURATION);
                else
                    Invoke("HandleClickEvent", GazeCirclePanel.GAZE_DURATION);
            }
            else
            {
                Debug.LogWarning("CircleControl.NeedShowGaze is True but No CircleControl Object in scene");
            }
        }

        if (isHideHover) return;
        if (isDisable)
        {
            DisableCollider();
            return;
        }
        if (LerpPosition)
        {
            // Targets are computed on first hover, so they use the head position at that moment.
            if (isInit==false)
            {
                ResetPosition();
                isInit = true;
            }
            DoLerpPosition(hoverPosition, 0.2f);
        }
        if (LerpSprite)
        {
            DoLerpImg(HoverImg, .2f);
        }
        if (LerpAlpha)
        {
            DoLerpColor(HoverColor, .2f);
        }
        // Only alpha is forced to 1; the recorded RGB is kept.
        if (ButtonIcon != null)
        {
            ButtonIcon.color = new Color(InitIconColor.r, InitIconColor.g, InitIconColor.b, 1);
        }
        if (ButtonText != null)
        {
            ButtonText.color = new Color(InitTextColor.r, InitTextColor.g, InitTextColor.b, 1);
        }
        if (CavGroup != null)
        {
            CavGroup.DOComplete();
            CavGroup.DOFade(1, .3f);
        }
    }

    /// <summary>
    /// The gaze circle is hidden and the pending click cancelled before the visuals revert. A
    /// disabled button swaps straight to DisableImg without a tween.
    /// </summary>
    void OnGazeOut()
    {
        if(GazeCirclePanel.NeedShowGaze)
        {
            if (CircleControl.Instance != null)
            {
                isHover = false;
                SetLoadingFalse();
                CancelInvoke("HandleClickEvent");
            }
            else
            {
                Debug.LogWarning("CircleControl.NeedShowGaze is True but No CircleControl Object in scene");
            }
        }
           
        
        if (isDisable)
        {
            ImageDisplay.sprite = DisableImg;
            DisableCollider();
            return;
        }
        if (LerpPosition && isInit)
        {
            DoLerpPosition(normalPosition, 0.2f);
        }
        if (LerpSprite)
        {
            DoLerpImg(NormalImg, .2f);
        }

        if (LerpAlpha)
        {
            DoLerpColor(NormalColor, .2f);
        }

        if(ButtonIcon != null)
        {
            ButtonIcon.color = InitIconColor;
        }

        if(ButtonText != null)
        {
            ButtonText.color = InitTextColor;
        }

        if(CavGroup != null)
        {
            CavGroup.DOComplete();
            CavGroup.DOFade(InitCanvasValue, .3f);
        }

    }
    /// <summary>
    /// Fades to half-alpha white, then swaps the sprite and fades to opaque white; a null sprite
    /// leaves the Image at half alpha.
    /// </summary>
    void DoLerpImg(Sprite newImg, float duration)
    {
        ImageDisplay.DOColor(new Color(1, 1, 1, .5f), duration).OnComplete(delegate
        {
            if (newImg != null)
            {
                ImageDisplay.DOComplete();
                ImageDisplay.sprite = newImg;
                ImageDisplay.DOColor(Color.white, duration);
            }
        });
    }
    /// <summary>
    /// DOComplete snaps a running tween to its end, so with lerpBack the return point is that
    /// settled position and the button goes to pos and back.
    /// </summary>
    void DoLerpPosition(Vector3 pos, float duration, bool lerpBack = false)
    {
        transform.DOComplete();
        if (lerpBack)
        {
            Vector3 originPos = transform.localPosition;
            gameObject.transform.DOLocalMove(pos, duration).OnComplete(delegate
            {
                gameObject.transform.DOLocalMove(originPos, duration);
            });
        }
        else
        {
            gameObject.transform.DOLocalMove(pos, duration);
        }
    }

    /// <summary>
    /// The Image is re-enabled first because checkImageDisplay may have disabled it at alpha 0, and
    /// a disabled Image would not show the fade.
    /// </summary>
    void DoLerpColor(Color end, float duration, bool lerpBack = false)
    {
        showImageDisplay(ImageDisplay);
        ImageDisplay.DOComplete();
        if (lerpBack)
        {
            Color originColor = ImageDisplay.color;
            ImageDisplay.DOColor(end, duration).OnComplete(delegate
            {
                ImageDisplay.DOColor(originColor, duration);
                checkImageDisplay(ImageDisplay);
            });
        }
        else
        {
            ImageDisplay.DOColor(end, duration).OnComplete(delegate
            {
                checkImageDisplay(ImageDisplay);
            });
        }
    }

    /// <summary>
    /// Exact zero comparison, so only tweens ending at alpha 0 turn the Image off.
    /// </summary>
    void checkImageDisplay(Image ImageDisplay)
    {
        if (ImageDisplay.color.a == 0)
        {
            ImageDisplay.enabled = false;
        }
    }

    void showImageDisplay(Image ImageDisplay)
    {
        ImageDisplay.enabled = true;
    }

    public void setHideHover(bool hideHover)
    {
        isHideHover = hideHover;
    }
    /// <summary>
    /// Non-centered buttons return the circle to CircleControl.originPosWhite; centered ones are
    /// repositioned every frame by Update.
    /// </summary>
    void SetLoadingTrue()
    {
        CircleControl.Instance.loadingCircleWhite.SetActive(true);
        CircleControl.Instance.loadingCircleWhite.GetComponent<GazeAnimation>().StartAnimation();
        CircleControl.Instance.loadingCircleWhite.transform.localScale = new Vector3(GazeScale, GazeScale, GazeScale);
        if (!isCenter)
            CircleControl.Instance.loadingCircleWhite.transform.localPosition = CircleControl.Instance.originPosWhite;
    }
    /// <summary>
    /// Restores the scale saved in OnGazeIn before resetting and hiding the circle.
    /// </summary>
    void SetLoadingFalse()
    {
        CircleControl.Instance.loadingCircleWhite.transform.localScale = originScale;
        CircleControl.Instance.loadingCircleWhite.GetComponent<GazeAnimation>().Reset();
        CircleControl.Instance.loadingCircleWhite.SetActive(false);
    }
    void ResetGazeAnimation()
    {
        CircleControl.Instance.loadingCircleWhite.GetComponent<GazeAnimation>().Reset();
    }
    /// <summary>
    /// A one-shot click hides the circle and cancels further calls. A looping click only restarts
    /// the animation, so InvokeRepeating keeps firing every GAZE_DURATION. The click is forwarded
    /// only while gaze mode is on.
    /// </summary>
    public void HandleClickEvent()
    {
        if (!isLoop)
            SetLoadingFalse();
        else
            ResetGazeAnimation();
        if (GazeCirclePanel.NeedShowGaze)
        {
            interactiveItem.Click();
            if (!isLoop)
                CancelInvoke("HandleClickEvent");
        }
    }
}
