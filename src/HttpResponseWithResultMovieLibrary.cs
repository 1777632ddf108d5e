using System.Collections.Generic;

/// <summary>
/// A backend reply whose result is a list (the movie library's filter conditions).
/// </summary>
public class HttpResponseWithResultMovieLibrary<T>
{
    public int code;
    public List<T> result;
}
