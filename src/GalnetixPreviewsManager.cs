/*
 * Loads the preview thumbnail sheets for one video from the server and maps a playback position to
 * a sheet URL and a cell in that sheet. InitWithVideoID fetches and stores the sheet list and the
 * section length. GetPostionForPreviewsOfVideo then answers only for that same video id, and only
 * once a non-zero section length has been stored.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using LorsaNex;

public class GalnetixPreviewsManager : SingletonMono<GalnetixPreviewsManager>
{
    private string currentVideoID = string.Empty;
    private List<string> previewsArray;
    private int sectiontime;
    public bool initialized;

    public void InitWithVideoID(string videoID)
    {
        if (currentVideoID != videoID && videoID != null)
        {
            currentVideoID = videoID;
            initialized = false;
            sectiontime = 0;

            // A reply can arrive after another video was requested; the check below drops it so it
            // cannot overwrite the newer video's data.
            HttpAPIManager.GetVideoPreviewsByVideoID(videoID, delegate (string msg)
            {
                if (videoID != currentVideoID) return;
                msg = HttpAPIManager.DesDecryptFromServer(msg);
                HttpResponseWithResult<ResultsVideoPreviews> rspPreviews = JsonMapper.ToObject<HttpResponseWithResult<ResultsVideoPreviews>>(msg);
                if (rspPreviews != null && rspPreviews.code == 1 && rspPreviews.result != null)
                {
                    initialized = true;
                    sectiontime = rspPreviews.result.sectiontime;
                    previewsArray = rspPreviews.result.previews;
                }
                else
                {
                    Debug.Log("get preview error with vid:" + videoID + " msg : " + rspPreviews.msg);
                }
            }, delegate (string error)
            {
                Debug.Log("get preview error with vid:" + videoID + " msg : " + error);
            });
        }
    }

    /// <summary>
    /// Each sheet covers 100 sections laid out 10 per row. Example: sectiontime 5 and timestamp
    /// 1234 give index 1234/500 = 2 and remainder 234, then cell 234/5 = 46, so x is 6 and y is 4.
    /// url is left unchanged when the id differs, nothing is loaded yet, or the index is past the
    /// last sheet, and pos is then (0,0), the same as the first cell.
    /// </summary>
    public Vector2 GetPostionForPreviewsOfVideo(string videoID, int timestamp, ref string url)
    {
        Vector2 pos = new Vector2(0, 0);

        if (videoID != currentVideoID)
        {
            return pos;
        }

		// Also keeps the divisions below from dividing by zero.
		if (sectiontime == 0)
		{
			return pos;
		}

        int index = timestamp / (sectiontime * 100);
        timestamp = timestamp % (sectiontime * 100);

        if (index >= previewsArray.Count)
        {
            return pos;
        }

        url = previewsArray[index];

        int value = timestamp / sectiontime;
        pos.x = value % 10;
        pos.y = value / 10;

        return pos;
    }

    // Use this for initialization
    private void Start()
    {
        previewsArray = new List<string>();
        initialized = false;
        sectiontime = 0;
    }

    // Update is called once per frame
    private void Update()
    {

    }
}
