/*
 * Platform abstraction for raycast and camera transforms, recentering, quitting, pausing and
 * config lookup.
 */
using UnityEngine;

public interface IPlatformAdapter
{
  Transform getRaycastTransform();

  Transform getTrackingCameraTransform();

  void Recenter();

  void QuitApp();

  void PauseApplication(bool pauseStatus);

  IPlatformConfig Config();
}
