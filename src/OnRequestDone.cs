/// <summary>
/// Called with the reply text when a backend request succeeds.
/// </summary>
public delegate void OnRequestDone(string msg);
