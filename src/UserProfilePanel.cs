/*
 * Shows the current user's avatar, name and VIP badge on a VR button. When
 * GlobalConfig.ShowLoginView is off, Start hides the button and does nothing else. Otherwise Start
 * wires the click to OnUserClick and fills in the current user. SetUserLogin and SetUserLogout
 * switch between the loaded avatar and the default one. Each change is wrapped in fades that tween
 * the material's "_Lerp" float.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using System;
public class UserProfilePanel : MonoBehaviour
{
    public VRInteractiveItem BtnUser;
    public RawImage DefaultAvatar;
    public RawImage ImageUserAvatar;
    public Image UserVipGrade;
    public Image UserVipDimands;
    public Text TxtUserName;

    public Action OnUserClick;

    void Start()
    {
        if (GlobalConfig.ShowLoginView)
        {
            // A click only calls the callback and sends the two reports when OnUserClick is
            // assigned; otherwise it does nothing.
            BtnUser.OnClick += () =>
            {
                if (OnUserClick != null)
                {
                    OnUserClick();
                    GalnetixReportManager.ReportBeltetecGazeHome("account");
                    GalnetixUtReportManager.OnNavigationButtonClick("Page_Navigation", "Click_tab_login");
                }
            };
            InitUserInfo();
        }
        else
        {
            BtnUser.gameObject.SetActive(false);
        }
    }

    private void InitUserInfo()
    {
        UserObject user = GalnetixUserManager.Instance.GetCurrentUser();
        // With no current user, the panel keeps its scene defaults until SetUserLogin or
        // SetUserLogout is called.
        if (user != null)
        {
            SetUserLogin(user.avatar, user.name);
        }
    }



    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetUserLogin(string imageUrl, string userName)
    {
        SetUserVipIdentity();
        FadeOut();
        // The fallback name is applied before trimming, so an empty name is also cut to the 110
        // width.
        userName = string.IsNullOrEmpty(userName) ? "VR用户" : userName;
        TxtUserName.text = TextWidth.StripLengthWithSuffix(userName, TxtUserName, 110);
        // The avatar stays faded out until this callback delivers the texture. The old texture is
        // destroyed before the new one is assigned.
        SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache(imageUrl, 0, (Texture2D tex, int requestId) =>
        {
            if (ImageUserAvatar.texture != null)
            {
                Destroy(ImageUserAvatar.texture);
            }
            ImageUserAvatar.gameObject.SetActive(true);
            DefaultAvatar.gameObject.SetActive(false);
            ImageUserAvatar.texture = tex;
            FadeIn();
        });
    }

    public void SetUserLogout()
    {
        FadeOut();
        FadeIn();
        UserVipDimands.gameObject.SetActive(false);
        UserVipGrade.gameObject.SetActive(false);
        // A logout shows the default avatar, hides both badges and shows the guest label.
        ImageUserAvatar.gameObject.SetActive(false);
        DefaultAvatar.gameObject.SetActive(true);
        TxtUserName.text = "游客";
        if (ImageUserAvatar.texture != null)
        {
            Destroy(ImageUserAvatar.texture);
        }
    }

    public void SetUserVipIdentity()
    {
        FadeOut();
        bool isVip = GalnetixUserManager.Instance.isVIP;
        // Both badges are cleared first, so at most one shows. A VIP whose identity is neither
        // DIAMONDS nor GRADE gets no badge.
        hideUserVipIdentity();
        if (isVip)
        {
            switch (GalnetixUserManager.Instance.GetUserIdentity)
            {
                case GalnetixUserManager.UserIdentityType.DIAMONDS:
                    UserVipDimands.gameObject.SetActive(true);
                    break;
                case GalnetixUserManager.UserIdentityType.GRADE:
                    UserVipGrade.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
        }
        FadeIn();
    }

    private void hideUserVipIdentity()
    {
        UserVipGrade.gameObject.SetActive(false);
        UserVipDimands.gameObject.SetActive(false);
    }
    private void FadeOut()
    {
        Material m = ImageUserAvatar.material;
        // Tweens "_Lerp" to 0 over 0.2 seconds with OutQuart easing; FadeIn tweens it back to 1
        // with InQuart.
        m.DOFloat(0, "_Lerp", 0.2f).SetEase(Ease.OutQuart);
    }

    private void FadeIn()
    {
        Material m = ImageUserAvatar.material;
        m.DOFloat(1, "_Lerp", 0.2f).SetEase(Ease.InQuart);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
