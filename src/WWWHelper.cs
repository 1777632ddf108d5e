using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using UnityEngine;

/// <summary>
/// The coroutines HttpAPIManager runs for its requests: a GET, or a form POST through WWW, that
/// calls done with the reply text (and headers) and error with WWW's error on failure. The
/// ...ByTimeout ones give up after TIMEOUT_SECONDS of real time and call error with "timeout".
/// </summary>
public class WWWHelper : Singleton<WWWHelper>
{
    public const float TIMEOUT_SECONDS = 10f;

    /// <summary>
    /// The url with the parameters appended as an escaped query string.
    /// </summary>
    public static string getUrlWithParas(string url, Dictionary<string, string> ps)
    {
        if (ps == null || ps.Count == 0)
        {
            return url;
        }
        StringBuilder sb = new StringBuilder(url);
        sb.Append(url.Contains("?") ? "&" : "?");
        bool first = true;
        foreach (KeyValuePair<string, string> p in ps)
        {
            if (!first)
            {
                sb.Append("&");
            }
            first = false;
            sb.Append(Uri.EscapeDataString(p.Key)).Append("=").Append(Uri.EscapeDataString(p.Value ?? string.Empty));
        }
        return sb.ToString();
    }

    public IEnumerator GET(string url, OnRequestDone done, OnRequestError error)
    {
        return Run(new WWW(url), -1f, msg => { if (done != null) done(msg); }, error, null);
    }

    public IEnumerator GETByTimeout(string url, OnRequestDone done, OnRequestError error)
    {
        return Run(new WWW(url), TIMEOUT_SECONDS, msg => { if (done != null) done(msg); }, error, null);
    }

    public IEnumerator POST(string url, Dictionary<string, string> ps, OnRequestDone done, OnRequestError error)
    {
        return Run(Post(url, ps), -1f, msg => { if (done != null) done(msg); }, error, null);
    }

    public IEnumerator POSTByTimeOut(string url, Dictionary<string, string> ps, OnRequestDone done, OnRequestError error)
    {
        return Run(Post(url, ps), TIMEOUT_SECONDS, msg => { if (done != null) done(msg); }, error, null);
    }

    public IEnumerator POSTByTimeOutWithHeaders(string url, Dictionary<string, string> ps, OnRequestWithHeadersDone done, OnRequestError error)
    {
        return Run(Post(url, ps), TIMEOUT_SECONDS, null, error, done);
    }

    /// <summary>
    /// A form POST of the parameters; without parameters a plain GET of the url.
    /// </summary>
    private static WWW Post(string url, Dictionary<string, string> ps)
    {
        if (ps == null)
        {
            return new WWW(url);
        }
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> p in ps)
        {
            form.AddField(p.Key, p.Value ?? string.Empty);
        }
        return new WWW(url, form.data, form.headers);
    }

    private static IEnumerator Run(WWW www, float timeout, Action<string> done, OnRequestError error, OnRequestWithHeadersDone doneWithHeaders)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!www.isDone)
        {
            if (timeout > 0 && watch.Elapsed.TotalSeconds > timeout)
            {
                www.Dispose();
                if (error != null)
                {
                    error("timeout");
                }
                yield break;
            }
            yield return null;
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            if (error != null)
            {
                error(www.error);
            }
        }
        else if (doneWithHeaders != null)
        {
            doneWithHeaders(www.text, www.responseHeaders);
        }
        else if (done != null)
        {
            done(www.text);
        }
        www.Dispose();
    }
}
