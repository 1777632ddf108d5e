/*
 * Contract each input source fills: a pointer position plus press and release checks.
 */
using UnityEngine;

namespace IVR
{
internal abstract class IVRInputBase {
	public abstract Vector2 GetPosition();
    public abstract bool GetKeyDown();
    public abstract bool GetKeyUp();
}
}
