/*
 * Loads remote images as Texture2D and keeps a copy of each downloaded image's bytes on disk under
 * the app's temporary cache folder. A URL is mapped to a file name by hashing it with MD5 and
 * adding a prefix and .jpg, so the same URL always maps to the same file.
 * LoadImageTextureFromCache starts a coroutine that tries the cached file first and falls back to
 * the network, writing the bytes to disk after a successful download. The folder is created on
 * Start, and on Start and on each resume from pause a coroutine trims it when it holds too many
 * images.
 */
using System;
using System.Collections;
using UnityEngine;
using System.IO;

public class GalnetixImageCacheManager : SingletonMono<GalnetixImageCacheManager> {
    
    // 缓存路径
    public const string CACHE_PATH = "ImageCache";
    // 原图前缀
    public const string ORIGIN_PRE = "ORI_";
    // 后缀
    public const string IMAGE_EXTENSION = ".jpg";

    public GalnetixImageCacheManager() {
    }

    /// <summary>
    /// requestId is handed back unchanged with the texture so callers can match replies to
    /// requests; if both the cache and the download fail, the callback is never called.
    /// </summary>
    public void LoadImageTextureFromCache(string url, int requestId, Action<Texture2D, int> callback = null) {
        StartCoroutine(LoadImageFromCache(url, delegate(Texture2D tex)
		{
			if (callback != null)
			{
				callback(tex,requestId); // 回调
            }   
        }));
    }

    void Start() {
        InitCachePath();
        CheckClearImageCache();
    }

    private void InitCachePath() {
        string folderPath = ImageCachePath();
        DirectoryInfo di = new DirectoryInfo(folderPath);
        // Creates the folder only when it is missing; the cache write in LoadImageFromCache needs
        // it to exist.
        if (!Directory.Exists(folderPath)) {
            di.Create();
        }
    }

    public string Url2CacheName(string url) {
        string fileName = ORIGIN_PRE + Url2Id(url) + IMAGE_EXTENSION;
        // Example: a URL whose hash is H maps to "<temporaryCachePath>/ImageCache/ORI_H.jpg".
        return string.Format("{0}/{1}/{2}", Application.temporaryCachePath, CACHE_PATH, fileName);
    }

    private string ImageCachePath() {
        return string.Format("{0}/{1}", Application.temporaryCachePath, CACHE_PATH);
    }

    private string Url2Id(string url) {
        return CommonUtils.MD5Encrypt(url);
    }

    /// <summary>
    /// Runs when the app comes back from pause (paused is false), not when it goes into pause.
    /// </summary>
    private void OnApplicationPause(bool paused) {
        if (!paused) {
            CheckClearImageCache();
        }
    }

    public void CheckClearImageCache() {
        try
        {
            StartCoroutine(CheckClearImageCacheCoroutine());
        }
        catch(Exception e)
        {
            Debug.LogError("Exception CheckClearImageCache + " + e.Message);
        }
    }

    /// <summary>
    /// Trims only when more than 300 .jpg files exist, then deletes down to 140. Example: 350 files
    /// gives 350 − 140 = 210 deletions, leaving 140. Files are removed in the order GetFiles
    /// returns them, one per frame, so the main thread is not stalled.
    /// </summary>
    IEnumerator CheckClearImageCacheCoroutine()  {
        DirectoryInfo di = new DirectoryInfo(String.Format("{0}/{1}", Application.temporaryCachePath, CACHE_PATH));
        FileInfo[] fis = di.GetFiles("*" + IMAGE_EXTENSION);
        int CountLimit = 300;

        int CountRemain = 140;

        if (fis.Length > CountLimit) {
            int CountDelete = fis.Length - CountRemain;
            for (int i = 0; i < CountDelete; i++) {
                fis[i].Delete();
                yield return null;
            }
        }
    }

    private IEnumerator LoadImageFromCache(string url, Action<Texture2D> callback = null) {
        string cacheFileName = Url2CacheName(url);

        // A cached file that fails to load is left in place; the request is disposed and the code
        // falls through to download the URL, and a successful download overwrites the file.
        if(File.Exists(cacheFileName)) {
            string fileUrl = "file://" + cacheFileName;

            WWW wwwfile = new WWW(fileUrl);
            yield return wwwfile;
            if (string.IsNullOrEmpty(wwwfile.error)) {
                Texture2D t = wwwfile.texture;
                t.wrapMode = TextureWrapMode.Clamp;
                // Compress(false) compresses the texture in place with highQuality off; the
                // following yield puts a frame between this work and the callback.
                t.Compress(false);
                yield return null;

                if (callback != null) {
                    callback(t);    // 回调
                }

                // Ends the coroutine so a good cache hit never starts a network request.
                yield break;
            }
            yield return null;
            wwwfile.Dispose();
            wwwfile = null;
        }

        // 加载网络图片
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error)) {
            Texture2D t =  www.texture;
            t.wrapMode = TextureWrapMode.Clamp;
            t.Compress(false);
            yield return null;

            if (callback != null) {
                callback(t);    // 回调
            }

            // Runs after the callback, so a disk failure is only logged and the caller still gets
            // its texture.
            try
            {
                File.WriteAllBytes(cacheFileName, www.bytes);
            }
            catch (Exception e)
            {
                Debug.LogError("Exception LoadImageFromCache + " + e.Message);
            }
        }
        yield return null;
        yield return null;
        www.Dispose();
        www = null;
    }
    

    /// <summary>
    /// 加载小图
    /// </summary>
    IEnumerator LoadRawImage(string url, Action<Texture2D> callback = null) {
        // Same as the network branch of LoadImageFromCache, but without compression and without
        // writing to the cache.
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error)) {
            Texture2D t = www.texture;
            t.wrapMode = TextureWrapMode.Clamp;

            yield return null;

            if (callback != null) {
                callback(t);    // 回调
            }
        }
        yield return null;
        yield return null;
        www.Dispose();
        www = null;
    }
}
