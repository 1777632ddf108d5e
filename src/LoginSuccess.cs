/// <summary>
/// Called when a sign-in succeeds, with the reply code and the signed-in user.
/// </summary>
public delegate void LoginSuccess(int code, UserObject userInfo);
