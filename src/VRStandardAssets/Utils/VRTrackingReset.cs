/*
 * Recenters VR tracking on every pause notification, whether the app is pausing or resuming.
 */
using UnityEngine;
using UnityEngine.VR;

namespace VRStandardAssets.Utils
{
  public class VRTrackingReset : MonoBehaviour
  {
    private void OnApplicationPause(bool pauseStatus)
    {
      InputTracking.Recenter();
    }
  }
}
