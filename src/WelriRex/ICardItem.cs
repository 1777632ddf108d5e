namespace WelriRex
{
    /// <summary>
    /// Marks a card item of the card lists.
    /// </summary>
    public interface ICardItem
    {
    }
}
