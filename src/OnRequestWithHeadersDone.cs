using System.Collections.Generic;

/// <summary>
/// Called with the reply text and the response headers when a backend request succeeds.
/// </summary>
public delegate void OnRequestWithHeadersDone(string msg, Dictionary<string, string> headers);
