using System.Collections.Generic;

/// <summary>
/// The recommendations a search reply carries when nothing matched.
/// </summary>
public class ResultRecomand
{
    public List<ContentItemVO> recommended;
}
