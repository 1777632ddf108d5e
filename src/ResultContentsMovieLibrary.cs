using System.Collections.Generic;

/// <summary>
/// One filter condition of the movie library: its name and its options, each a [value, label] pair.
/// ClickItemNumber is the option the user chose (kept by the client).
/// </summary>
public class ResultContentsMovieLibrary
{
    public string name;
    public List<string[]> options;
    public int ClickItemNumber;
}
