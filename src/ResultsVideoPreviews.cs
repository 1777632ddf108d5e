using System.Collections.Generic;

/// <summary>
/// The preview sheets of a video and the seconds each preview cell covers.
/// </summary>
public class ResultsVideoPreviews
{
    public List<string> previews;
    public int sectiontime;
}
