// Stand-in for the SteamVR plugin's SteamVR_TrackedCamera (global), written from the calls of
// SteamVR_TestTrackedCamera.cs. This host has no headset camera: a source counts its users but has no
// camera, no tracking and no frames.
using System.Collections.Generic;
using UnityEngine;
using Valve.VR;

public class SteamVR_TrackedCamera
{
    private static readonly Dictionary<string, VideoStreamTexture> sources = new Dictionary<string, VideoStreamTexture>();

    public class VideoStreamTexture
    {
        private ulong users;

        public bool hasCamera
        {
            get { return false; }
        }

        public bool hasTracking
        {
            get { return false; }
        }

        public Texture2D texture
        {
            get { return null; }
        }

        public VRTextureBounds_t frameBounds { get; private set; }

        public SteamVR_Utils.RigidTransform transform
        {
            get { return new SteamVR_Utils.RigidTransform { pos = Vector3.zero, rot = Quaternion.identity }; }
        }

        public ulong Acquire()
        {
            return ++users;
        }

        public ulong Release()
        {
            if (users > 0)
            {
                users--;
            }
            return users;
        }
    }

    public static VideoStreamTexture Source(bool undistorted, int deviceIndex = 0)
    {
        string key = deviceIndex + (undistorted ? "u" : "d");
        VideoStreamTexture source;
        if (!sources.TryGetValue(key, out source))
        {
            source = new VideoStreamTexture();
            sources[key] = source;
        }
        return source;
    }
}
