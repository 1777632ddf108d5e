/// <summary>
/// Numbers the card list loads. Only the result of the latest load is valid, so a reply to an
/// older request is dropped.
/// </summary>
public class LockManager : Singleton<LockManager>
{
    private int _lastLoadCardListLockId;

    public int GenNextLoadCardListLockId()
    {
        _lastLoadCardListLockId++;
        return _lastLoadCardListLockId;
    }

    public bool CheckNextLoadCardListValid(int lockId)
    {
        return lockId == _lastLoadCardListLockId;
    }
}
