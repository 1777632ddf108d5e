/*
 * Defines a MonoBehaviour base for a control panel whose methods are virtual hooks for playback
 * buttons, seeking, titles, durations, live status, hover callbacks and view visibility. In this
 * class every hook is empty except ShowControl and ComputeCurrentByPercent. Subclasses override
 * only the hooks they need, and the rest stay silent no-ops, so a caller can invoke the full set
 * on any panel. ShowControl is the one shared behaviour: it activates the object and places it
 * under a given parent with a world position, a scale and an absolute rotation.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VRStandardAssets.Examples;
using VRStandardAssets.Menu;
using VRStandardAssets.Utils;

public class AbstractControlPanel : MonoBehaviour
{

    protected virtual void Awake()
    {

    }


    protected virtual void Start()
    {

    }

    public virtual void SeekClick()
    {

    }

    public virtual void StartSeekUpdate()
    {

    }

    public virtual void StopSeekUpdate()
    {

    }

    public virtual void ResetPanelState()
    {

    }

    protected virtual void UpdateSeek()
    {
       
    }


    public virtual void PauseOutside()
    {

    }

    public virtual void ResumeOutside()
    {
       
    }

    protected virtual void BtnClickPlay()
    {
       

    }
    protected virtual void BtnClickPause()
    {


    }
    protected virtual void BtnClickStop()
    {

       

    }

    protected virtual void BtnClickLast()
    {
        

    }
    protected virtual void BtnClickNext()
    {
     


    }


    public virtual void SetTitle(string t)
    {

    }

    public virtual void SetSubTitle(string t)
    {
      


    }

    public virtual void SetCountDownTime(string t)
    {

    }

    public virtual void SetDuration(int seconds)
    {

    }

    public virtual void SetTitleAndDuration(string t, int seconds)
    {

    }

    public virtual void ShowControlForGaze()
    {


    }

    public virtual void ShowView()
    {
        

    }

    public virtual void HideReticle()
    {
        

    }
    /// <summary>
    /// Activates the panel before placing it, so it is visible as soon as this returns. For
    /// example, an angle of (0, 180, 0) always leaves the panel turned 180 degrees from the
    /// identity rotation, however it was turned before.
    /// </summary>
    protected virtual void ShowControl(Transform parent, Vector3 pos, Vector3 localScale, Vector3 angle)
    {    
        gameObject.SetActive(true);
        // SetParent keeps the world position by default, and the next line overwrites that
        // position anyway. Scale is assigned after reparenting, so the given localScale is
        // relative to the new parent.
        transform.SetParent(parent);
        transform.position = pos;    
        transform.localScale = localScale;
        // Rotation is reset first so Rotate applies the angle from zero instead of adding to the
        // previous orientation.
        transform.rotation = Quaternion.identity;
        transform.Rotate(new Vector3(angle.x, angle.y, angle.z));
    }

    public virtual void HideView()
    {
      
      


    }


    /// <summary>
    /// The base returns an empty string for any percent, including values outside 0 to 1.
    /// </summary>
    protected virtual string ComputeCurrentByPercent(float percent)
	{
		return string.Empty;
	}

    protected virtual void OnEnable()
    {   
    }

    protected virtual void OnDisable()
    {
    }

    /// <summary>
    /// Receives the hovered slider position as a float percent; the base ignores it.
    /// </summary>
    protected virtual void sliderHoverCallBack(float percent)
    {
       

    }

    protected virtual void sliderUnhoverCallBack()
    {
        

    }
    protected virtual void ControlPanelHoverCallBack(string name)
    {
       
    }

    protected virtual void ControlPanelUnhoverCallBack(string name)
    {
        
    }

    protected virtual void ButtonHoverCallBack(string name)
    {
       

    }

    protected virtual void ButtonUnhoverCallBack(string name)
    {
        
    }

    public  virtual void showCenterView(bool isLive, int liveStatus)
    {
        
    }

    public  virtual void hideCenterView(bool isLive, int liveStatus)
    {
       
    }

    public  virtual void hideNextBtn()
    {

    }

    public  virtual void hideSeekBar()
    {

    }

    public  virtual void showLiveIcon(int liveStatus)
    {

    }

    public  virtual void showTopView()
    {

    }

    public  virtual void hideTopView()
    {

    }

    public  virtual void showLivePlaying(string duraionTime)
    {

    }

    public  virtual void setLiveDurationTime()
    {

    }

    public  virtual void hideLivePlaying()
    {

    }

    public  virtual void showPauseBtn()
    {

    }

    public virtual void showNextVideoPanel(string videoName)
    {

    }

    public virtual void hideNextVideoPanel()
    {

    }

    public virtual void setisMovieOrMovieLibrarySeries(bool isMovieOrMovieLibrarySeries)
    {

    }
    public  virtual void addSeek()
    {

    }

    public  virtual void minusSeek()
    {

    }

    public  virtual void seekTo()
    {

    }

    public virtual void hideLiveIcon()
    {

    }
}
