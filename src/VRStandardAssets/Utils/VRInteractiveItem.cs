using System;
using UnityEngine;

namespace VRStandardAssets.Utils
{
  /// <summary>
  /// Marks an object the user can look at and tap. VREyeRaycaster calls Over and Out as the gaze
  /// enters and leaves it, and Click, DoubleClick, Down and Up for the input that arrives while the
  /// gaze rests on it. YKVRButton also calls Click for a dwell click.
  /// </summary>
  public class VRInteractiveItem : MonoBehaviour
  {
    private bool m_IsOver;

    public event Action OnOver;

    public event Action OnOut;

    public event Action OnClick;

    public event Action OnDoubleClick;

    public event Action OnDown;

    public event Action OnUp;

    public bool IsOver
    {
      get
      {
        return this.m_IsOver;
      }
    }

    public void Over()
    {
      this.m_IsOver = true;
      if (this.OnOver != null)
        this.OnOver();
    }

    public void Out()
    {
      this.m_IsOver = false;
      if (this.OnOut != null)
        this.OnOut();
    }

    public void Click()
    {
      if (this.OnClick != null)
        this.OnClick();
    }

    public void DoubleClick()
    {
      if (this.OnDoubleClick != null)
        this.OnDoubleClick();
    }

    public void Down()
    {
      if (this.OnDown != null)
        this.OnDown();
    }

    public void Up()
    {
      if (this.OnUp != null)
        this.OnUp();
    }
  }
}
