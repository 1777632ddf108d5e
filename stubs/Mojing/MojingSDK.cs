// Stand-in for the Baofeng Mojing SDK's MojingSDK (global), written from the calls of VRInput.cs. This
// host has no Mojing sensor, so there is no orientation to reset.
public static class MojingSDK
{
    public static void Unity_ResetSensorOrientation()
    {
    }
}
