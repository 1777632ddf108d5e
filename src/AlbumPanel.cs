/*
 * Shows one album's name, video count and cover, and forwards a back click through OnBack. Refresh
 * fades the cover out, fills the texts at once and requests the thumbnail through the image cache
 * with a new request id. When the texture arrives, only the response with the latest id is kept;
 * the previous loaded texture is destroyed and the cover fades back in.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AlbumPanel : YKUIParent
{
    public System.Action OnBack;
    public VRStandardAssets.Utils.VRInteractiveItem YKButton;
    public ContentItemVO albumData;
    public Text albumName;
    public Text albumSubtext;

    public RawImage cover;
    /// <summary>
    /// Stays true until the first load completes, so the cover's initial texture is never
    /// destroyed; only textures assigned by Refresh are.
    /// </summary>
    private bool IsInitTexture = true;
    private int currentLoadImageRequestId = 0;
   
    private void FadeOut()
    {
        Material mat = cover.GetComponent<RawImage>().material;
        mat.DOFloat(0f, "_Lerp", 0.2f).SetEase(Ease.OutQuart);
    }

    private void FadeIn()
    {
        Material mat = cover.GetComponent<RawImage>().material;
        mat.DOFloat(1f, "_Lerp", 0.2f).SetEase(Ease.InQuart);
    }
    public void Show()
    {
        this.gameObject.SetActive(true);
      

    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
    private void Awake()
    {
        YKButton.OnClick += OnBackClick;
    }

    void OnBackClick()
    {
        if (OnBack != null)
        {
            OnBack();
        }
    }

    /// <summary>
    /// Wraps before int.MaxValue. At 2000000000 the next id is 2000000001, and the call after that
    /// resets the counter and returns 1.
    /// </summary>
    int GenNextLoadImageRequestId()
    {
        if (currentLoadImageRequestId > 2000000000)
        {
            currentLoadImageRequestId = 0;
        }
        currentLoadImageRequestId++;
        return currentLoadImageRequestId;
    }

    public void Refresh(ContentItemVO data)
    {

        if (data==null)
        {
            Debug.LogError("album panel Refresh data is null");
            return;
        }
        FadeOut();
        albumData = data;
        albumName.text = data.data.name;
        albumSubtext.text = string.Format("{0}个视频", data.data.contentTotal);
        SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache(data.videoThumb, GenNextLoadImageRequestId(), (Texture2D tex, int requestId) =>
        {
            // A newer Refresh has started since this request, so this texture is destroyed instead
            // of replacing the cover.
            if (requestId != currentLoadImageRequestId)
            {
                Debug.Log("===== requestId != currentLoadImageRequestId");
                GameObject.Destroy(tex); //loadImageTexture has createTextur use Destory();
                return;
            }
            if (cover.texture != null&&IsInitTexture==false)
            {
                GameObject.Destroy(cover.texture); //loadImageTexture has createTextur use Destory();
            }
            cover.texture = tex;
            IsInitTexture = false;
            FadeIn();
        });
    } 
}
