/*
 * Reports where the gaze ray hits registered slider objects as a fraction from 0 to 1. Callers
 * register a GameObject with a hover callback and an unhover callback. Every second frame, Update
 * casts a ray from the VREyeRaycaster's ray transform. It calls hover on the slider that was hit,
 * with the fraction across its width, and calls unhover on every other registered slider. When the
 * ray hits nothing, all sliders get unhover.
 */
using UnityEngine;
using System.Collections.Generic;
using VRStandardAssets.Utils;

public class SliderHoverManager : SingletonMono<SliderHoverManager> {
    
    //代理名称 当鼠标射线在滑动条上时触发 
    public delegate void SliderHoverCallBack(float percent);
    public delegate void SliderUnhoverCallBack();
    
    private class SliderHoverModel
    { 
        public SliderHoverCallBack callback ;
        public SliderUnhoverCallBack uncallback ;
        public SliderHoverModel(SliderHoverCallBack a , SliderUnhoverCallBack b){
            this.callback  = a;
            this.uncallback  = b;
        }
    };
    //滑动条 所有需要响应鼠标射线的组件 
    private Dictionary<GameObject , SliderHoverModel> CallbackMap = new Dictionary<GameObject , SliderHoverModel>();
    //sceneVRCamera Script
    private VREyeRaycaster eyeRayCaster;
    
    private VREyeRaycaster _VREyeRaycaster;

	void Start ()
    {
	
	}

    public void RegisterSliderHoverEvent(GameObject go ,SliderHoverCallBack callback , SliderUnhoverCallBack uncallback)
    {
        // Dictionary.Add throws ArgumentException if the same GameObject is registered twice, so
        // callers must remove it before registering it again.
        CallbackMap.Add(go, new SliderHoverModel(callback , uncallback)); 
    }

    public void RemoveSliderHoverEvent(GameObject go)
    {
        CallbackMap.Remove(go);
    }

    private GameObject GetCamera(){ 
        if(eyeRayCaster == null)
        { 
            eyeRayCaster = (VREyeRaycaster)FindObjectOfType(typeof(VREyeRaycaster));
        } 
        return eyeRayCaster.RayCaster.gameObject; 
    }

    private Transform RayCaster
    {
        get
        {
            if(_VREyeRaycaster == null)
            {
                // Looked up once and cached; while no VREyeRaycaster exists, the property returns
                // null and Update does nothing.
                _VREyeRaycaster = GameObject.FindObjectOfType<VREyeRaycaster>();
            }
            if(_VREyeRaycaster == null)
            {
                return null;
            }
            return _VREyeRaycaster.RayCaster;
        }
    }

    private int times = 0;

    private const int RateOfRun = 1;

    void Update()
    {
        if (RayCaster == null)
            return;

        // With RateOfRun at 1, times alternates between 0 and 1, so the raycast runs on every
        // second frame.
        if (times < RateOfRun)
        {
            times++;
            return;
        }

        times = 0;

        Ray ray = new Ray(RayCaster.position , RayCaster.forward); 
        RaycastHit hit; 
        //如果射线射到了需要判断 
        if (Physics.Raycast(ray, out hit))
        {
            foreach (KeyValuePair<GameObject, SliderHoverModel> kv in CallbackMap)
            {
                GameObject go = kv.Key;
                SliderHoverModel model = kv.Value; 
                if (hit.collider.gameObject == go)
                { 
                    // Converts the hit point into the slider's local space, so x is measured from
                    // its pivot.
                    Vector3 hitPos = go.transform.InverseTransformPoint(hit.point); 
                    // Each registered object needs a RectTransform, since its rect width is read
                    // directly here.
                    float rectWidth = go.GetComponent<RectTransform>().rect.width;
                    // Maps local x from −width/2..+width/2 onto 0..1. Example: width 200 and x =
                    // 50 gives (50 + 100) / 200 = 0.75; hits beyond either edge are clamped to 0
                    // or 1.
                    float percent = (hitPos.x + rectWidth / 2f) / rectWidth;
                    //限制百分比 
                    if (percent < 0f) { percent = 0f; } 
                    if (percent > 1f) { percent = 1f; } 
                    model.callback.Invoke(percent); 
                }
                else
                { 
                    // Unhover fires on every raycast frame for each registered slider that was not
                    // hit, not only when hovering ends, so the callback must tolerate repeated
                    // calls.
                    model.uncallback.Invoke(); 
                } 
            }
        }
        else
        {
            foreach (KeyValuePair<GameObject, SliderHoverModel> kv in CallbackMap)
            { 
                SliderHoverModel model = kv.Value; 
                model.uncallback.Invoke(); 
            }
        }
    }
}
