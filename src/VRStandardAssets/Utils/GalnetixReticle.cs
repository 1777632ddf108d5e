using UnityEngine;

namespace VRStandardAssets.Utils
{
  /// <summary>
  /// The gaze mark: a dot where the user looks and a circle around it. The panels show it while
  /// their controls are up and hide it again when the controls go.
  /// </summary>
  public class GalnetixReticle : MonoBehaviour
  {
    [SerializeField]
    private GameObject m_Dot;
    [SerializeField]
    private GameObject m_Circle;

    public void Show()
    {
      this.SetVisible(this.m_Dot, true);
      this.SetVisible(this.m_Circle, true);
    }

    public void Hide()
    {
      this.SetVisible(this.m_Dot, false);
      this.SetVisible(this.m_Circle, false);
    }

    public void HideCircle()
    {
      this.SetVisible(this.m_Circle, false);
    }

    /// <summary>
    /// The dot alone, without the circle.
    /// </summary>
    public void ShowDot()
    {
      this.SetVisible(this.m_Dot, true);
      this.SetVisible(this.m_Circle, false);
    }

    private void SetVisible(GameObject part, bool visible)
    {
      if ((Object) part != (Object) null)
        part.SetActive(visible);
    }
  }
}
