using UnityEngine;

namespace IVR
{
/// <summary>
/// One pointer and click for the app: the controller while IVRInputHandler has it active, else the
/// headset touchpad on the device, else mouse and keys.
/// </summary>
public static class IVRInput
{
    private static IVRInputBase mInput;

    public static bool UseHandler { get; set; }

    private static IVRInputBase Source
    {
        get
        {
            if (mInput == null)
            {
                mInput = IVRManager.Instance.IsRunDevice ? (IVRInputBase)new IVRInputAndroid() : new IVRInputEditor();
            }
            return mInput;
        }
    }

    public static Vector2 GetPosition()
    {
        return UseHandler ? IVRInputMapping.GetPosition() : Source.GetPosition();
    }

    public static bool GetKeyDown()
    {
        return UseHandler ? IVRInputMapping.GetKeyDown() : Source.GetKeyDown();
    }

    public static bool GetKeyUp()
    {
        return UseHandler ? IVRInputMapping.GetKeyUp() : Source.GetKeyUp();
    }
}
}
