namespace IVR
{
/// <summary>
/// Controller button bits of ControllerState_3DOF.wButtons.
/// </summary>
public enum ControllerButton
{
    kNortavio_BtnA = 0x0001,
    kNortavio_BtnHome = 0x0002
}
}
