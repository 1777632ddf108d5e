using System.Collections.Generic;

/// <summary>
/// A page of contents: the items and the paging the backend used (pn/pl, or start/end for lives).
/// </summary>
public class ResultContents
{
    public List<ContentItemVO> contents;
    public int pn;
    public int pl;
    public int total;
    public int start;
    public int end;
    public int liveNum;
}
