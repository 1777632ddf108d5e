/*
 * Singleton MonoBehaviour for a local video list laid out in rows of cells. Start fills an
 * extension lookup map and clears the first flag one frame later. OnReload runs a coroutine that
 * destroys the cloned rows under TransformItemLayout and resets the display position.
 * LoadLocalVideos clears VideoList and works out the root folder from the drive letter in
 * UserData, switching to C when drive D is missing. LoadVideoFromDir scans a folder, adds one
 * ContentItemVO to VideoList for each file with an accepted extension, and then recurses into its
 * subfolders; CreateLine and CreateItem build row and cell objects for display.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 本地视频列表
/// </summary>
public class ViveLocalList : SingletonMono<ViveLocalList>
{
    //克隆项放入此处
    public Transform TransformItemLayout;
    public GameObject LocalItem;
    //视频列表
    public List<ContentItemVO> VideoList;
    //当前水平线实例
    public List<GameObject> LineList;
    //当前显示位置
    private int CurrentPos;
    private bool first = true;
    //移动标记
    private bool isMoving = false;
    //每行显示个数
    private int ItemPerLine = 5;
    //显示的行数
    private int LineCountDisplay = 3;
    //总行数
    private int TotalLineCount = 5;
    //ListItem单个宽度
    private int CellWidth = 190;
    //ListItem单个高度
    private int CellHeight = 125;
    //行名称前缀
    private string LineNamePre = "LocalLine_";
    //列表项前缀
    private string ItemNamePre = "LocalItem_";
    //视频文件图片的前缀
    private string FileIDPre = "file://";
    /// <summary>
    /// Root folder name. The format subfolders below are added after it, as in "GalnetixVR/全景".
    /// </summary>
    public const string VideoPath = "GalnetixVR";
    public const string PathPlane2D = "/普通";
    public const string PathVR2D = "/全景";
    public const string PathPlaneLR3D = "/普通左右3D";
    public const string PathPlaneUD3D = "/普通上下3D";
    public const string PathVRUD3D = "/全景上下3D";
    public const string PathVRLR3D = "/全景左右3D";
    //视频展示文件夹
    string[] videoExtension = new string[] {".mp4",".avi",".mov",".flv",".mkv","."};
    /// <summary>
    /// The keys are lower-case extensions including the dot. Dictionary.Add throws on a repeated
    /// key, so videoExtension must not list the same extension twice.
    /// </summary>
    Dictionary<string, bool> videoExtensionMap = new Dictionary<string, bool>();

    private string[] PathsDefault = new string[] {
        PathPlane2D,
        PathVR2D,
        PathPlaneLR3D,
        PathPlaneUD3D,
        PathVRUD3D,
        PathVRLR3D
    };


    // Use this for initialization
    IEnumerator Start()
    {
        // The map is filled only here, so an extension check made before Start runs finds an empty
        // map and rejects every file.
        foreach (string s in videoExtension) {
            videoExtensionMap.Add(s, true);
        }
        yield return null;
        first = false;
    }

    private void InitList()
    {
        CurrentPos = 0;
    }

    /// <summary>
    /// 刷新列表
    /// </summary>
    /// <param name="p">Parameters [no params].</param>
    public void OnReload(params object[] p)
    {
        StartCoroutine(Reload());
    }

    /// <summary>
    /// 重新加载数据
    /// </summary>
    /// <returns>The reload.</returns>
    IEnumerator Reload()
    {

        if (TransformItemLayout != null)
        {
            // GetComponentsInChildren also returns the layout's own Transform, which is why the
            // loop skips it. By default it also leaves out inactive children.
            Transform[] child = TransformItemLayout.GetComponentsInChildren<Transform>();
            foreach (Transform c in child)
            {
                if (c != TransformItemLayout)
                {
                    GameObject.Destroy(c.gameObject);
                }
            }
        }
        InitList();
        // Destroy takes effect at the end of the frame, so waiting one frame lets the old rows
        // disappear before the coroutine finishes.
        yield return null;
    }

    public IEnumerator LoadLocalVideos(Action<bool> wait)
    {
        if (VideoList == null)
        {
            VideoList = new List<ContentItemVO>();
        }
        VideoList.Clear();
        {
            string Disk = UserData.Instance.VideoPath + "://";
            // Only drive D is checked. The switch to C is saved through SetVideoPath, so later
            // loads start from C.
            if (UserData.Instance.VideoPath == "D" && !Directory.Exists(Disk))
            {
                //如果当前的磁盘不存在，重置为C盘
                UserData.Instance.SetVideoPath("C");
                Disk = UserData.Instance.VideoPath + "://";
                Debug.Log("============= !Directory.Exists(Disk)");
            }

            string Path = Disk + VideoPath;
            Debug.Log("============= Path:  " + Path);
            yield return null;
        }
        yield return null;
    }

    private bool CheckValidVideoExtension(String extension){
        // Matching ignores case because of ToLower, so ".MP4" is looked up as ".mp4" and accepted.
        return videoExtensionMap.ContainsKey(extension.ToLower());
    }

    private IEnumerator LoadVideoFromDir(String dir, bool isPana, int is3D, bool recursive = true)
    {
        // A missing folder is created and treated as empty: the coroutine yields one frame and
        // stops without adding anything.
        if (!Directory.Exists(dir)) {
            Directory.CreateDirectory(dir);
            yield return null;
            yield break;
        }
        String[] fileEntries = Directory.GetFiles(dir);
        foreach (String fileName in fileEntries)
        {
            DirectoryInfo file = new DirectoryInfo(fileName);
            if (!CheckValidVideoExtension(file.Extension)){
                Debug.Log("nonvalide video file:" + file.FullName);
                continue;
            }
            // The display name drops the extension; for "clip.mp4", 8 minus 4 leaves "clip".
            String name = file.Name.Substring(0, file.Name.Length - file.Extension.Length);
            Debug.Log(name);
            LocalVideoInfo local_info = new LocalVideoInfo();
            local_info.videoName = name;
            local_info.videoPath = fileName;
            local_info.videoHeight = local_info.videoWidth = 0; //暂时赋值为0


            ContentItemVO vo = new ContentItemVO();
            vo.data = new ContentData();
            // The id is derived only from the full file path, so the same file gets the same id on
            // every scan.
            vo.data.id = CommonUtils.MD5Encrypt(local_info.videoPath);
            vo.data.rotateType = 0;
            vo.data.dimensionType = 1;
            vo.data.transcodingType = 3;
            vo.data.width = local_info.videoWidth;
            vo.data.height = local_info.videoHeight;
            vo.data.duration = local_info.videoDuration;
            vo.data.name = local_info.videoName;
            vo.data.localVideoInfo = local_info;

            VideoList.Add(vo);
        }
        String[] dirs = Directory.GetDirectories(dir);
        foreach (String dirName in dirs)
        {
            if(!recursive && MatchDefaultDir(dirName)){
                continue;
            }
            // Each subfolder is scanned by a nested coroutine started through
            // AsyncTask.StartCoroutineEx, and its result is yielded before the next subfolder is
            // handled.
            yield return AsyncTask.StartCoroutineEx(LoadVideoFromDir(dirName, isPana, is3D, true));
        }
    }

    private bool MatchDefaultDir(String dir){
        foreach (String p in PathsDefault)
        {
            // Both separator forms are tested because the constants use "/" while Windows
            // directory listings use backslashes, so "/全景" is matched both as "GalnetixVR/全景" and
            // as "GalnetixVR\全景".
            if(dir.EndsWith(VideoPath + p.Replace("/", "\\")) ||
               dir.EndsWith(VideoPath + p)){
                return true;
            }
        }
        return false;
    }

    private void GenThumb(string videoPath, string thumbName)
    {
    }

    /// <summary>
    /// 计数存储视频影片共用行数
    /// </summary>
    private int GetLineCount()
    {
        // The zero case needs its own branch because the formula would give (0-1)/5+1 = 1. C#
        // integer division truncates -1/5 to 0.
        if (VideoList.Count == 0)
        {
            return 0;
        }
        // This is ceiling division: with ItemPerLine 5, 11 videos give 10/5+1 = 3 lines and 10
        // videos give 9/5+1 = 2.
        return (VideoList.Count - 1) / ItemPerLine + 1;
    }

    /// <summary>
    /// 构建一行，返回游戏物体
    /// </summary>
    /// <returns>The line.</returns>
    /// <param name="name">Name.</param>
    /// <param name="parent">Parent.</param>
    private GameObject CreateLine(string name, Transform parent = null)
    {
        GameObject line = new GameObject(name);
        // SetParent keeps the world position by default, so the local position and scale are reset
        // afterwards to place the row at the parent's origin at unit size.
        line.transform.SetParent(parent);
        line.transform.localPosition = Vector3.zero;
        line.transform.localScale = Vector3.one;
        return line;
    }
    /// <summary>
    /// 构建一个影片信息
    /// </summary>
    /// <returns>The item.</returns>
    /// <param name="name">Name.</param>
    /// <param name="parent">Parent.</param>
    private GameObject CreateItem(string name, Transform parent = null)
    {
        //根据提供的预设体生成新的列表
        GameObject cell = GameObject.Instantiate(LocalItem);
        // The clone of the LocalItem prefab gets the same reset so that every cell starts at the
        // row's origin; the row name and item name prefixes tell objects apart.
        cell.transform.SetParent(parent);
        cell.transform.localPosition = Vector3.zero;
        cell.transform.localScale = Vector3.one;
        cell.name = name;
        return cell;
    }

}
