// Stand-in for the Huawei VR SDK's HVRCORE.ButtonType, written from the calls of VRInput.cs.
namespace HVRCORE
{
    public enum ButtonType
    {
        kApp,
        kTouchpad,
        kVolumeAddKey,
        kVolumeDecrementKey
    }
}
