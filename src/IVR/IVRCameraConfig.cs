/*
 * Drives a two-eye camera rig under a root transform. The constructor finds the Anchor, LeftEye
 * and RightEye children and the eye cameras. Start and each Update point both cameras at the
 * current pair of eye render textures from IVRStruct, and each Update reads the head pose from the
 * native plugin. UpdatePose rotates and places each eye, or copies the anchor's rotation and
 * position to both eyes in one-camera mode, then moves the anchor to the point midway between the
 * eyes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

namespace IVR
{
public class IVRCameraConfig {
    private const string LibIVR = "nortavioPlugin";
	private Transform mRootTransform;
	private Transform mAnchorTransform;/* anchor 锚点、锚定点*/
	private Transform mLeftEyeTransform;
	private Transform mRightEyeTransform;
	private Camera mLeftCamera;
	private Camera mRightCamera;
	
	private float x;
    private float y; 
    private float z;
    private float w;
    private float fov;
	internal static int m_ViewNumber; 
	
	[DllImport(LibIVR)]
	protected static extern bool IVR_GetHMDPose(bool monoscopic, ref float w, ref float x, ref float y, ref float z, ref float fov, ref int viewNumber);
	
	public IVRCameraConfig (Transform root) {
		mRootTransform = root;
		// The textures must exist before ConfigCamera assigns them, so they are created here,
		// ahead of Start.
		IVRStruct.Instance.ConfigTexture();
		init();
	}

	public void Start(){
		ConfigCamera(mLeftCamera, EyeType.LEFT_EYE);
		ConfigCamera(mRightCamera, EyeType.RIGHT_EYE);
	}

	//在这个初始化类中进行初始化各个变量
	private void init(){
		mAnchorTransform = mRootTransform.Find("Anchor");
		mLeftEyeTransform = mRootTransform.Find("LeftEye");
		mRightEyeTransform = mRootTransform.Find("RightEye");
		mLeftCamera = mLeftEyeTransform.GetComponent<Camera>();
		mRightCamera = mRightEyeTransform.GetComponent<Camera>();
		if(mLeftCamera == null){
			Debug.Log("fatal:左眼未添加摄像机组件");
			Application.Quit();
		}
		if(mRightCamera == null){
			Debug.Log("fatal:右未添加摄像机组件");
			Application.Quit();
		}
	}
	
	public Transform GetLeftCamera() {
		return mLeftEyeTransform;
	}

	public Transform GetRightCamera() {
		return mRightEyeTransform;
	}
	
	public Transform GetCenterEyeAnchor() {
		return mAnchorTransform;
	}
	
	public Quaternion GetCurrentHeadRotation() {
		return mLeftEyeTransform.rotation;
	}
	
	public Vector3 GetEyePosition(EyeType type, bool self) {
		switch(type){
		case EyeType.LEFT_EYE:
			if (self){
				return mLeftEyeTransform.localPosition;
			}
			return mLeftEyeTransform.position;
		case EyeType.RIGHT_EYE:
			if (self){
				return mRightEyeTransform.localPosition;
			}		
			return mRightEyeTransform.position;
		default:
			return Vector3.zero;
		}
	}
	
	public Vector3 GetAnchorPosition() {
		return  mAnchorTransform.position;
	}
	
	public Vector3 GetAnchorForward() {
		return mAnchorTransform.forward;
	}

		
	private void ConfigCamera(Camera camera, EyeType type){
		IVREye rightEye = camera.GetComponent<IVREye>();
		if(rightEye == null){
			rightEye = camera.gameObject.AddComponent<IVREye>();
		}
		rightEye.m_EyeType = type;
		// fov is filled by the native call in GetPoseByEye, so it stays 0 until the first pose
		// read.
		camera.fieldOfView = fov;
		camera.aspect = 1;
		camera.hdr = IVRStruct.Instance.Ishdr;
		camera.targetTexture = IVRStruct.Instance.GetTexture(type);
		camera.rect = new Rect(0, 0, 1, 1);
		
		if(type == EyeType.RIGHT_EYE){
			// In one-camera mode only the left camera renders.
			camera.enabled = !IVRStruct.Instance.IsoneCamera;
		}
	}
	
	public void Update(){
		UpdateCameraConfig();
		UpdatePose();
	}

	public void OnDestroy(){
		RenderTexture.active = null;
	}

	private void UpdateCameraConfig(){
		IVRStruct.Instance.UpdateTexutre();
		ConfigCamera(mLeftCamera, EyeType.LEFT_EYE);
		ConfigCamera(mRightCamera, EyeType.RIGHT_EYE);
	}
	
	private void UpdatePose(){
		bool oneCamera = IVRStruct.Instance.IsoneCamera;
		
		IVRPose leftPose = GetPoseByEye(EyeType.LEFT_EYE);
		IVRPose rightPose = GetPoseByEye(EyeType.RIGHT_EYE);
		
		// The anchor takes the left-eye rotation; in one-camera mode both eyes copy that rotation
		// and the anchor's position from the previous frame.
		mAnchorTransform.localRotation = leftPose.orientation;
		mLeftEyeTransform.localRotation = oneCamera ? mAnchorTransform.localRotation : leftPose.orientation;
        mRightEyeTransform.localRotation = oneCamera ? mAnchorTransform.localRotation : rightPose.orientation;
		
		mLeftEyeTransform.localPosition = oneCamera ? mAnchorTransform.localPosition : leftPose.position;
		mRightEyeTransform.localPosition = oneCamera ? mAnchorTransform.localPosition : rightPose.position;
		
		// This is the midpoint of the two eyes, e.g. eyes at x = -0.03 and 0.03 give 0; when both
		// eyes share a position the direction is zero and the anchor sits on that point.
		mAnchorTransform.localPosition = mLeftEyeTransform.localPosition + 
										(mRightEyeTransform.localPosition - mLeftEyeTransform.localPosition).normalized 
										* Vector3.Distance(mLeftEyeTransform.localPosition, mRightEyeTransform.localPosition)/2f;
	}

    public IVRPose GetPoseByEye(EyeType eye) {
		// Only the left-eye call queries the plugin; the right-eye call reuses the stored x, y, z,
		// w and fov, so the left eye must be asked first, as UpdatePose does.
		if (eye == EyeType.LEFT_EYE){
        	IVR_GetHMDPose(IVRStruct.Instance.IsoneCamera, ref w, ref x, ref y, ref z, ref fov, ref m_ViewNumber);
		}
        Quaternion orientation = new Quaternion(-x, -y, z, w );
		float halfIPD = 0.5f * IVRStruct.Instance.m_EyeInfo.ipd;
        halfIPD = eye == EyeType.LEFT_EYE ? -halfIPD : halfIPD;
        float offsetY = IVRStruct.Instance.m_EyeInfo.eyeHeight - IVRStruct.Instance.m_EyeInfo.neckHeight;
        Vector3 offset=new Vector3(0 ,offsetY,IVRStruct.Instance.m_EyeInfo.eyeDepth);

		// The eye offset is rotated with the head, and the unrotated offset is then subtracted; at
		// identity rotation this leaves (±IPD/2, 0, 0), e.g. ±0.032 for a 0.064 IPD.
		Vector3 position = orientation * (new Vector3(halfIPD, 0, 0) +offset);
        position= position- offset;  
        
		IVRPose poseTmp = new IVRPose(){position = position, orientation = orientation};
        
        return poseTmp;
	}
   
}
}
