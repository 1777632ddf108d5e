// Stand-in for the Huawei VR SDK's HVRCORE.ControllerStatus, written from the calls of VRInput.cs.
namespace HVRCORE
{
    public enum ControllerStatus
    {
        kConnected
    }
}
