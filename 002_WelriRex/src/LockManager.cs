/// <summary>
/// Numbers the card list loads. Only the result of the latest load is valid, so a reply to an
/// older request is dropped.
/// </summary>
public class LockManager
{
    private static LockManager _instance;
    private int _lastLoadCardListLockId;

    public static LockManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LockManager();
            }
            return _instance;
        }
    }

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
