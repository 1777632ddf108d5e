/// <summary>
/// Plain data holder for one local video; every field is public and starts at its default value.
/// </summary>
public class LocalVideoInfo
{
    /// <summary>
    /// Display name of the video file.
    /// </summary>
    public string videoName;
    // 视频文件本地路径
    public string videoPath;
    // 视频时长
    public double videoDuration;
    // 视频宽度
    public int videoWidth;
    // 视频高度
    public int videoHeight;
    // 视频添加时间
    public long videoAddDate;
    // 视频缩略图
    public string videoThumbnail;
}
