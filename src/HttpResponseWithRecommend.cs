using System.Collections.Generic;

/// <summary>
/// A backend reply whose result is a list of recommended categories.
/// </summary>
public class HttpResponseWithRecommend
{
    public int code;
    public List<RecommendItemVO> result;
}
