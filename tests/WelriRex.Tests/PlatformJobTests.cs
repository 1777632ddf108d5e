/*
 * Checks the platform-facing side of the app: the analytics event sent for a viewing, the IVR
 * camera rig and input mapping driven directly on hand-built scene objects, and the eye placement
 * and quit path of the start scene's MelneRo rig. Tests that change static or singleton state
 * (one-camera mode, controller input, trigger mapping, the keep-VR flag) restore it in finally
 * blocks, so a failed assertion cannot leak that state into the next test.
 */
using System.Linq;
using IVR;
using LorsaNex;
using UnityEngine;
using Xunit;

namespace WelriRex.Tests
{
    /// <summary>
    /// Reports and the platform layers: the play history and analytics a viewing sends (from the
    /// app's start), the headset layers that a program calls as a library, each given the scene
    /// objects such a program would build (the IVR camera rig and input), and the start scene's
    /// MelneRo rig.
    /// </summary>
    public class PlatformJobTests : TestHost
    {
        private static void TapCard(string vid)
        {
            // Taps the card of the given video once the home page shows it.
            TapOn<YKCardItem>(c => c.cardData != null && c.cardData.videoID == vid);
            // Waits only for the manager's playing flag, not for the player page or a first frame
            // as Playing does.
            Until(() => LorsaNexManager.PLAYING);
        }

        private static Camera Eye(string name, Transform parent)
        {
            GameObject eye = new GameObject(name);
            eye.transform.SetParent(parent, false);
            // The parent is set with worldPositionStays false, so the eye starts at the parent's
            // origin.
            return eye.AddComponent<Camera>();
        }

        [Fact]
        public void PlayingAVideoReportsItsCategory()
        {
            // Sent is static and outlives a test; clearing it first makes the count cover only
            // this app's events, those of its start included.
            Umeng.Analytics.Sent.Clear();
            StartApp();
            TapCard("v1001");
            // Exactly one VodVV event with the category of v1001, 风景, so the viewing reports once.
            Assert.Equal(1, Umeng.Analytics.Sent.Count(e => (string)e[0] == "VodVV" && e[1] as string == "风景"));
        }

        [Fact]
        public void IvrCameraRigPointsEachEyeAtItsTextureOfTheRing()
        {
            // Set before the rig starts, since the eye textures take their 1024 size from this
            // config.
            IVRStruct.Instance.m_textureConfig = new TexutreConfig { relution = new Vector2(1024, 1024), depth = 24, format = RenderTextureFormat.Default };
            GameObject root = new GameObject("IVRCamera");
            new GameObject("Anchor").transform.SetParent(root.transform, false);
            Camera left = Eye("LeftEye", root.transform);
            Camera right = Eye("RightEye", root.transform);

            IVRCameraConfig rig = new IVRCameraConfig(root.transform);
            // The rig is not a component here, so the test calls Start and Update itself instead
            // of the engine loop.
            rig.Start();
            Assert.Equal(EyeType.RIGHT_EYE, right.GetComponent<IVREye>().m_EyeType);
            Assert.Same(IVRStruct.Instance.GetTexture(EyeType.LEFT_EYE), left.targetTexture);
            Assert.Same(IVRStruct.Instance.GetTexture(EyeType.RIGHT_EYE), right.targetTexture);
            // Each eye must render into its own texture.
            Assert.NotSame(left.targetTexture, right.targetTexture);
            Assert.Equal(1024, right.targetTexture.width);
            Assert.True(right.enabled);
            // A frame's pose (from the headset's native library) sets the eyes the IPD apart.
            rig.Update();
            Assert.Equal(IVRStruct.Instance.m_EyeInfo.ipd, Vector3.Distance(left.transform.localPosition, right.transform.localPosition), 4);

            // In one-camera mode the left camera alone renders.
            IVRStruct.Instance.SetIsOneCamera(true);
            try
            {
                // Calling Start again makes the rig apply the one-camera setting and disable the
                // right camera.
                rig.Start();
                Assert.False(right.enabled);
            }
            finally
            {
                IVRStruct.Instance.SetIsOneCamera(false);
            }
        }

        [Fact]
        public void IvrControllerClicksWithButtonAOrTheTriggerOnceMapped()
        {
            try
            {
                // A fully pressed trigger alone is not a click until the mapping below is switched
                // on.
                IVRInputHandler.idealinputState.bTrigger = 255;
                Assert.False(IVRInputMapping.GetKeyDown());
                IVRInputMapping.HandlerTrigger2CommonClick = true;
                Assert.True(IVRInputMapping.GetKeyDown());
                IVRInputMapping.HandlerTrigger2CommonClick = false;
                IVRInputHandler.idealinputState.wButtons = (int)ControllerButton.kNortavio_BtnA;
                // The trigger is still 255 here, but its mapping is off, so this click comes from
                // button A alone.
                Assert.True(IVRInputMapping.GetKeyDown());
                Assert.False(IVRInputMapping.IsHomeButtonDown());
            }
            finally
            {
                // The input state and mapping are static, so they are zeroed whatever the asserts
                // did.
                IVRInputMapping.HandlerTrigger2CommonClick = false;
                IVRInputHandler.idealinputState.bTrigger = 0;
                IVRInputHandler.idealinputState.wButtons = 0;
            }
        }

        [Fact]
        public void MelneRoRigPlacesTheEyesAndQuitsToTheLauncher()
        {
            StartApp();
            MelneRoManager manager = Object.FindObjectOfType<MelneRoManager>();
            Camera left = manager.transform.Find("Head/MainCamera/Left Eye").GetComponent<Camera>();
            Camera right = manager.transform.Find("Head/MainCamera/Right Eye").GetComponent<Camera>();

            // Half the IPD either side of the head, each eye rendering into half the screen.
            Assert.Equal(-0.032f, left.transform.localPosition.x, 4);
            Assert.Equal(0.032f, right.transform.localPosition.x, 4);
            Assert.Equal(960, right.targetTexture.width);
            Assert.Equal(1080, right.targetTexture.height);
            Assert.False(EngineHost.QuitRequested);

            try
            {
                // Quitting both asks the engine host to quit and sets the static keep-VR flag,
                // which is reset below.
                manager.QuitToLuancher();
                Assert.True(EngineHost.QuitRequested);
                Assert.True(MelneRoPluginAndroid.isKeepVrMode);
            }
            finally
            {
                MelneRoPluginAndroid.isKeepVrMode = false;
            }
        }
    }
}
