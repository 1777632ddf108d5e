using UnityEngine;

namespace VRStandardAssets.Utils
{
  /// <summary>
  /// Casts a ray along the gaze every frame and tells the VRInteractiveItem it hits when the gaze
  /// comes onto it (Over) and leaves it (Out). Taps from VRInput go to the item under the gaze; a
  /// tap with nothing under the gaze goes back to VRInput as a nothing click.
  /// </summary>
  public class VREyeRaycaster : MonoBehaviour
  {
    /// <summary>
    /// The head camera. Without one set, this object's own transform is the camera.
    /// </summary>
    public Transform m_Camera;
    /// <summary>
    /// Where the ray starts and which way it points; the gaze circle swaps it for its own
    /// transform while the gaze is locked. Without one set, the camera casts.
    /// </summary>
    public Transform m_RayCaster;
    [SerializeField]
    private VRInput m_VrInput;
    private VRInteractiveItem m_CurrentInteractible;

    public Transform RayCaster
    {
      get
      {
        return this.m_RayCaster;
      }
    }

    private void Awake()
    {
      if ((Object) this.m_Camera == (Object) null)
        this.m_Camera = this.transform;
      if ((Object) this.m_RayCaster == (Object) null)
        this.m_RayCaster = this.m_Camera;
    }

    private void OnEnable()
    {
      this.ListenToInput();
    }

    /// <summary>
    /// VRInput may come alive after this (GalnetixInputManager adds one when the scene has none),
    /// so Update looks for it again until it is found.
    /// </summary>
    private void ListenToInput()
    {
      if ((Object) this.m_VrInput == (Object) null)
        this.m_VrInput = Object.FindObjectOfType<VRInput>();
      if ((Object) this.m_VrInput == (Object) null)
        return;
      this.m_VrInput.OnClick += this.HandleClick;
      this.m_VrInput.OnDoubleClick += this.HandleDoubleClick;
      this.m_VrInput.OnDown += this.HandleDown;
      this.m_VrInput.OnUp += this.HandleUp;
    }

    private void OnDisable()
    {
      if ((Object) this.m_VrInput != (Object) null)
      {
        this.m_VrInput.OnClick -= this.HandleClick;
        this.m_VrInput.OnDoubleClick -= this.HandleDoubleClick;
        this.m_VrInput.OnDown -= this.HandleDown;
        this.m_VrInput.OnUp -= this.HandleUp;
      }
      this.SetCurrent((VRInteractiveItem) null);
    }

    private void Update()
    {
      if ((Object) this.m_VrInput == (Object) null)
        this.ListenToInput();
      this.EyeRaycast();
    }

    private void EyeRaycast()
    {
      Transform rayCaster = (Object) this.m_RayCaster != (Object) null ? this.m_RayCaster : this.m_Camera;
      VRInteractiveItem interactible = (VRInteractiveItem) null;
      RaycastHit hit;
      if ((Object) rayCaster != (Object) null && Physics.Raycast(new Ray(rayCaster.position, rayCaster.forward), out hit) && (Object) hit.collider != (Object) null)
        interactible = hit.collider.GetComponent<VRInteractiveItem>();
      this.SetCurrent(interactible);
    }

    /// <summary>
    /// The item left behind gets Out before the new one gets Over. An item destroyed while looked
    /// at compares equal to null and gets no Out.
    /// </summary>
    private void SetCurrent(VRInteractiveItem interactible)
    {
      if ((Object) interactible == (Object) this.m_CurrentInteractible)
        return;
      VRInteractiveItem last = this.m_CurrentInteractible;
      this.m_CurrentInteractible = interactible;
      if ((Object) last != (Object) null)
        last.Out();
      if ((Object) interactible != (Object) null)
        interactible.Over();
    }

    private void HandleClick()
    {
      if ((Object) this.m_CurrentInteractible != (Object) null)
        this.m_CurrentInteractible.Click();
      else
        this.m_VrInput.TriggerNothingClick();
    }

    private void HandleDoubleClick()
    {
      if ((Object) this.m_CurrentInteractible != (Object) null)
        this.m_CurrentInteractible.DoubleClick();
      else
        this.m_VrInput.TriggerNothingDoubleClick();
    }

    private void HandleDown()
    {
      if ((Object) this.m_CurrentInteractible != (Object) null)
        this.m_CurrentInteractible.Down();
    }

    private void HandleUp()
    {
      if ((Object) this.m_CurrentInteractible != (Object) null)
        this.m_CurrentInteractible.Up();
    }
  }
}
