/*
 * Android input source: reads only the first secondary-touch contact, reporting its position,
 * whether it began this frame and whether it ended; with no contact it returns zero and false.
 */
using UnityEngine;

namespace IVR
{
internal class IVRInputAndroid:IVRInputBase {
	public override Vector2 GetPosition() {
		if(AndroidInput.touchCountSecondary > 0) {
			return AndroidInput.GetSecondaryTouch(0).position;
		}
		return Vector2.zero;
	}
	
	public override bool GetKeyDown() {
		if(AndroidInput.touchCountSecondary > 0) {
			return AndroidInput.GetSecondaryTouch(0).phase == TouchPhase.Began;
		}
		return false;
	}
	
	public override bool GetKeyUp() {
		if(AndroidInput.touchCountSecondary > 0) {
			return AndroidInput.GetSecondaryTouch(0).phase == TouchPhase.Ended;
		}
		return false;
	}
}
}
