// Stand-in for the Android library class com.galnetix.vr.localvideo.CallMethod, the device's video
// scanner that GalnetixLocalVideosManager calls through the Java bridge. The device's storage is the
// engine stand-in's data folder (Application's data root): scanLocalVideos lists the video files
// under it, and getScanResult answers them as the reply the app parses ({code, result: [{videoName,
// videoPath, videoDuration, videoWidth, videoHeight, videoAddDate, videoThumbnail}]}), newest first.
// Nothing here decodes a video, so its duration and size are 0 and it has no thumbnail (hasThumb and
// getThumb answer false, as the bridge does for a member a replacement lacks). Storage permission is
// granted. Plugged into the Java bridge at load.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using UnityEngine;

namespace Android
{
    public static class LocalVideoCallMethod
    {
        private static readonly string[] VideoExtensions = { ".mp4", ".mkv", ".avi", ".mov", ".3gp", ".flv", ".ts", ".webm" };
        private static bool s_Finished;
        private static string s_Result;

        [ModuleInitializer]
        internal static void Plug()
        {
            AndroidJavaReplacements.Register("com.galnetix.vr.localvideo.CallMethod", typeof(LocalVideoCallMethod));
        }

        public static void setContext(object activity)
        {
        }

        public static void resetHasFinishScan()
        {
            s_Finished = false;
        }

        // Starts the scan; true when it started.
        public static bool scanLocalVideos(object activity)
        {
            List<Dictionary<string, object>> videos = new List<Dictionary<string, object>>();
            string storage = Application.DataRoot;
            if (Directory.Exists(storage))
            {
                foreach (FileInfo file in new DirectoryInfo(storage).EnumerateFiles("*", SearchOption.AllDirectories)
                    .Where(f => VideoExtensions.Contains(f.Extension.ToLowerInvariant())).OrderByDescending(f => f.LastWriteTimeUtc))
                {
                    videos.Add(new Dictionary<string, object>
                    {
                        ["videoName"] = Path.GetFileNameWithoutExtension(file.Name), ["videoPath"] = file.FullName,
                        ["videoDuration"] = 0, ["videoWidth"] = 0, ["videoHeight"] = 0,
                        ["videoAddDate"] = new DateTimeOffset(file.LastWriteTimeUtc).ToUnixTimeSeconds(), ["videoThumbnail"] = ""
                    });
                }
            }
            s_Result = JsonSerializer.Serialize(new Dictionary<string, object> { ["code"] = 0, ["result"] = videos });
            s_Finished = true;
            return true;
        }

        public static bool hasFinishScan()
        {
            return s_Finished;
        }

        public static string getScanResult()
        {
            return s_Result;
        }
    }
}
