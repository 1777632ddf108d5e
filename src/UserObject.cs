/// <summary>
/// A user as the backend sends it and the client caches it.
/// </summary>
public class UserObject
{
    public string id;
    public string name;
    public string avatar;
    public string avatar_large;
    public string description;
    public string imPwd;
    public string imUsr;
    public string latestPublished;
    public bool isRecommend;
    public int ivip;
}
