/*
 * Lets the user pick which drive holds the video folder. The chooser button toggles a list of
 * drive buttons, built from the letters in DiskName whose root directory exists, plus a cancel
 * entry. Choosing a drive stores the letter in UserData, updates the label and creates the folder
 * tree on that drive. IsShow records whether Grid currently holds the list, so ChooseDir either
 * fills Grid with clones of BtnDisk or clears it. Each clone's name carries its drive letter or
 * the cancel marker, and OnChooseDisk reads that name back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;

public class DirChooser : MonoBehaviour {
    public Transform Grid;
    public Button BtnChooser;
    public Text TxtFilePath;
    public GameObject BtnDisk;

    /// <summary>
    /// True while Grid holds drive buttons; a second press of the chooser clears them instead of
    /// adding a duplicate set.
    /// </summary>
    private bool IsShow = false;
    private string Msg = "当前视频文件夹为{0}:/GalnetixVR";
    private string BtnMsg = "选择其他磁盘";
    /// <summary>
    /// Only these letters are probed, so drives A, B and anything after N never appear in the list.
    /// </summary>
    private string[] DiskName = new string[]{"C","D","E","F","G","H","I","J","K","L","M","N"};
    /// <summary>
    /// GetDisks always appends it as the last entry, and it becomes that button's name. A drive
    /// name is always a single letter, so it can never collide with this marker.
    /// </summary>
    private string CancelName = "Cancel";
    /// <summary>
    /// Each entry starts with a slash because InitPath appends it directly after the root folder
    /// name.
    /// </summary>
    private string[] DefaultDir = new string[]{ "/普通","/普通左右3D"
       , "/普通上下3D","/全景","/全景左右3D","/全景上下3D"};

    // Use this for initialization
    void Start () {
        Debug.Log("DirChooser start");
        BtnChooser.onClick.AddListener(ChooseDir);
        SetTxtFilePath(UserData.Instance.VideoPath);
        BtnChooser.transform.Find("Text").GetComponent<Text>().text = BtnMsg;
	}

    private void ChooseDir()
    {
        Debug.Log("ChooseDir IsShow"+IsShow);
        if (IsShow)
        {
            HideDisks();
        }
        else
        {
            List<string> disks = GetDisks();
            foreach(string disk in disks)
            {
                // BtnDisk serves as a template; clones are activated only at the end, so the
                // template itself may stay inactive in the scene.
                GameObject go = Instantiate(BtnDisk);

                go.transform.SetParent(Grid);
                go.name = disk;
                string txt = disk+"盘";
                if(disk == CancelName)
                {
                    txt = "取消";
                }
                go.transform.Find("Text").GetComponent<Text>().text = txt;
                // go is declared inside the loop, so each lambda captures its own button and
                // reports its own name.
                go.GetComponent<Button>().onClick.AddListener(()=>{OnChooseDisk(go);});
                go.SetActive(true);
            }
            IsShow = true;
        }
    }

    private void HideDisks()
    {

        for (int i=0;i<Grid.childCount;i++)
        {
            // Destroy is deferred to the end of the frame, so childCount does not shrink during
            // the loop and every child is reached.
            Destroy(Grid.GetChild(i).gameObject);
        }
        IsShow = false;
    }

    private void InitPath(string disk)
    {
        string rootDir = "GalnetixVR";
        string rootPath = disk + ":/" + rootDir;
        string pathForamt = "{0}:/{1}{2}";
        if (!Directory.Exists(rootPath)){
            Directory.CreateDirectory(rootPath);
        }
        foreach (string path in DefaultDir)
        {
            // For disk "E" and the entry "/普通", this gives "E:/" followed by rootDir and then
            // "/普通".
            string childDir = string.Format(pathForamt,disk,rootDir, path);
            if (!Directory.Exists(childDir))
            {
                Directory.CreateDirectory(childDir);
            }
        }
    }

    /**
     * @params go  当前选择的磁盘按钮，其名称为磁盘名称
     */
    private void OnChooseDisk(GameObject go)
    {
        string disk = go.name;
        if(disk != CancelName)
        {
            // The label is updated and the choice saved before the folders are created. If
            // directory creation throws, the choice stays stored and HideDisks is not reached.
            SetTxtFilePath(disk);
            UserData.Instance.SetVideoPath(disk);
            InitPath(disk);
        }
        Debug.Log("OnChooseDisk " + disk);
        HideDisks();
    }

    private List<string> GetDisks()
    {
        List<string> disks = new List<string>();
        string pathFormat = "{0}:\\";
        foreach(string diskName in DiskName)
        {
            string path = string.Format(pathFormat, diskName);
            // A letter counts as present when its root directory exists; for example "D" is
            // checked as "D:\".
            DirectoryInfo dir = new DirectoryInfo(path);
            if(dir.Exists)
            {
                disks.Add(diskName);
            }
        }
        disks.Add(CancelName);
        return disks;
    }

    private void SetTxtFilePath(string path)
    {
        // path is a drive letter here; it fills the {0} placeholder in Msg.
        TxtFilePath.text = string.Format(Msg, path);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
