/*
 * Editor input: mouse button 0 or Space count as press and release, and arrow or WASD keys step a
 * virtual position shared by every instance.
 */
using UnityEngine;

namespace IVR
{
internal class IVRInputEditor : IVRInputBase {
	private static Vector2 virtualMousePosition = Vector2.zero;
	public override Vector2 GetPosition() {
		SimulatePosition();
		return virtualMousePosition;
	}
	
	public override bool GetKeyDown() {
		return Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space);
    }
	
	public override bool GetKeyUp() {
		return Input.GetMouseButtonUp(0) || Input.GetKeyUp(KeyCode.Space);
    }
	
	/// <summary>
	/// Each key press moves 400 units, only for the first match in this chain; up and down change
	/// x, while left and right change y.
	/// </summary>
	private static void SimulatePosition() {
		if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)) {
			virtualMousePosition.x += 400f;
		} else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)) {
			virtualMousePosition.x -= 400f;
		} else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)) {
			virtualMousePosition.y -= 400f;
		} else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)) {
			virtualMousePosition.y += 400f;
		}
	}
}
}
