/*
 * Draws a straight two-point ray with the LineRenderer it finds on the same object in Start, so
 * every drawing call does nothing until Start has run. UpdateRayLineWithDest aims the ray at a
 * given point, and UpdateRayLine extends it along the forward axis by PlatformManager's
 * DefaultRayLength. An activation flag gates both of them: while the flag is off, both endpoints
 * are set to the origin, which gives a zero-length line.
 */
using UnityEngine;

public class VRRayRenderer : MonoBehaviour
{
  private LineRenderer _lineRenderer;
  private bool isActivate = true;

  private void Start()
  {
    this._lineRenderer = this.gameObject.GetComponent<LineRenderer>();
  }

  private void Update()
  {
  }

  public void ActivateLine()
  {
    this.isActivate = true;
  }

  /// <summary>
  /// Collapses the line at once, whereas ActivateLine only sets the flag, so the ray comes back at
  /// the next UpdateRayLine or UpdateRayLineWithDest call.
  /// </summary>
  public void DisactivateLine()
  {
    this.isActivate = false;
    if (this._lineRenderer == null)
      return;
    this._lineRenderer.SetPosition(0, Vector3.zero);
    this._lineRenderer.SetPosition(1, Vector3.zero);
  }

  public void UpdateRayLineWithDest(Vector3 dest)
  {
    if (this._lineRenderer == null)
      return;
    if (this.isActivate)
    {
      this._lineRenderer.SetPosition(0, this.transform.position);
      this._lineRenderer.SetPosition(1, dest);
    }
    else
    {
      this._lineRenderer.SetPosition(0, Vector3.zero);
      this._lineRenderer.SetPosition(1, Vector3.zero);
    }
  }

  public void UpdateRayLine()
  {
    if (this._lineRenderer == null)
      return;
    if (this.isActivate)
    {
      this._lineRenderer.SetPosition(0, this.transform.position);
      this._lineRenderer.SetPosition(1, this.transform.position + this.transform.forward * PlatformManager.instance.DefaultRayLength);
    }
    else
    {
      this._lineRenderer.SetPosition(0, Vector3.zero);
      this._lineRenderer.SetPosition(1, Vector3.zero);
    }
  }
}
