/// <summary>
/// A video handed over by the Android host (JSON in the launch intent).
/// </summary>
public class NativeVideoModel
{
    public string categoryId;
    public int dimensionType;
    public double duration;
    public int encodingType;
    public bool isLocal;
    public string realUrl;
    public int rotateType;
    public int seek;
    public int storeType;
    public int transcodingType;
    public string videoID;
    public string videoThumb;
    public string videoTitle;
}
