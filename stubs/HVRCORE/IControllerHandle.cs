// Stand-in for the Huawei VR SDK's HVRCORE.IControllerHandle, written from the calls of VRInput.cs.
namespace HVRCORE
{
    public interface IControllerHandle
    {
        int[] GetValidIndices();

        IController GetControllerByIndex(int index);

        bool IsLeftHandMode();
    }
}
