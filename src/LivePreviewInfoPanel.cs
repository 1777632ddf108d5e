using System;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

/// <summary>
/// Title, start time, place and description of a live show. The description scrolls a line at a
/// time, and tells its owner when the gaze enters and leaves it, so slides scroll it only then.
/// </summary>
public class LivePreviewInfoPanel : MonoBehaviour
{
    private const int TITLE_WIDTH = 350;

    public Text titleLabel;
    public Text timeLabel;
    public Text locationLabel;
    public Text descLabel;
    public VRInteractiveItem descArea;
    /// <summary>
    /// Width of the description area, the lines it shows at once and the height of a line.
    /// </summary>
    public float descWidth = 600f;
    public int descVisibleLines = 4;
    public float descLineHeight = 30f;

    public Action GazeInDescAreaCallback;
    public Action GazeOutDescAreaCallback;

    private Vector3 descOriginPos;
    private int descLineCount = 0;
    private int descFirstLine = 0;

    protected void Awake()
    {
        descOriginPos = descLabel.transform.localPosition;
        descArea.OnOver += OnGazeInDescArea;
        descArea.OnOut += OnGazeOutDescArea;
    }

    private void OnGazeInDescArea()
    {
        if (GazeInDescAreaCallback != null)
        {
            GazeInDescAreaCallback();
        }
    }

    private void OnGazeOutDescArea()
    {
        if (GazeOutDescAreaCallback != null)
        {
            GazeOutDescAreaCallback();
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void updateTitle(string title)
    {
        titleLabel.text = TextWidth.StripLengthWithSuffix(title, titleLabel, TITLE_WIDTH);
    }

    public void updateTime(string time)
    {
        timeLabel.text = time;
    }

    public void updateLocation(string location)
    {
        locationLabel.text = location;
    }

    /// <summary>
    /// Counts the lines the text takes once wrapped to descWidth, measuring each paragraph on the
    /// label, and starts again from the first line.
    /// </summary>
    public void updateDesc(string desc)
    {
        descLineCount = 0;
        string[] paragraphs = (desc ?? string.Empty).Split('\n');
        foreach (string paragraph in paragraphs)
        {
            descLabel.text = paragraph;
            descLineCount += Math.Max(1, (int)Math.Ceiling(descLabel.preferredWidth / descWidth));
        }
        descLabel.text = desc;
        descFirstLine = 0;
        MoveDesc();
    }

    /// <summary>
    /// Back one line; stops at the first line.
    /// </summary>
    public void scrollUp()
    {
        if (descFirstLine > 0)
        {
            descFirstLine--;
            MoveDesc();
        }
    }

    /// <summary>
    /// On one line; stops once the last line is in view.
    /// </summary>
    public void scrollDown()
    {
        if (descFirstLine + descVisibleLines < descLineCount)
        {
            descFirstLine++;
            MoveDesc();
        }
    }

    private void MoveDesc()
    {
        descLabel.transform.localPosition = descOriginPos + new Vector3(0, descFirstLine * descLineHeight, 0);
    }
}
