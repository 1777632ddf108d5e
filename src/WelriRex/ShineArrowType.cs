namespace WelriRex
{
    /// <summary>
    /// The card list arrow to flash.
    /// </summary>
    public enum ShineArrowType
    {
        ShineLeftArrow,
        ShineRightArrow,
    }
}
