/// <summary>
/// Called with the error text (or the reply text of a failed request) when a backend request fails.
/// </summary>
public delegate void OnRequestError(string error);
