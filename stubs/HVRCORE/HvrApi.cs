// Stand-in for the Huawei VR SDK's HVRCORE.HvrApi, written from the calls of VRInput.cs. This host runs
// no Huawei VR service, so there is no controller handle (the app then takes its input from the engine's
// Input, which the Player drives).
namespace HVRCORE
{
    public static class HvrApi
    {
        public static IControllerHandle GetControllerHandle()
        {
            return null;
        }
    }
}
