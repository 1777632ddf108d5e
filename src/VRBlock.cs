using VRStandardAssets.Utils;

/// <summary>
/// Shuts the gaze off for a while, e.g. while a page changes, so a tap meant for the old page
/// cannot reach the new one. A new block starts the wait again.
/// </summary>
public class VRBlock : SingletonMono<VRBlock>
{
    private VREyeRaycaster eyeRaycaster;

    public void blockInput(float seconds)
    {
        if (eyeRaycaster == null)
        {
            eyeRaycaster = FindObjectOfType<VREyeRaycaster>();
        }
        if (eyeRaycaster == null)
        {
            return;
        }
        eyeRaycaster.enabled = false;
        CancelInvoke("UnblockInput");
        Invoke("UnblockInput", seconds);
    }

    private void UnblockInput()
    {
        if (eyeRaycaster != null)
        {
            eyeRaycaster.enabled = true;
        }
    }
}
