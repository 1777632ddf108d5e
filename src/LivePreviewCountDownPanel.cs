using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down to a live show's start in three cells: day, hour and minute while a day or more is
/// left, hour, minute and second after that. When the count reaches zero it calls
/// CountDownFinishCallback once; the owner then asks whether the show has begun and may have it
/// called again later.
/// </summary>
public class LivePreviewCountDownPanel : MonoBehaviour
{
    public Action CountDownFinishCallback;

    public Text cell1Label;
    public Text cell2Label;
    public Text cell3Label;
    public Text cell1UnitLabel;
    public Text cell2UnitLabel;
    public Text cell3UnitLabel;

    /// <summary>
    /// Game time at which the show begins. The wall clock is read once, when the start time is
    /// set, so the count follows the game's clock from then on.
    /// </summary>
    private float endTime;
    private bool counting = false;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Also drops a pending retrigger, so a hidden preview stops asking.
    /// </summary>
    public void Hide()
    {
        CancelInvoke("FinishCountDown");
        gameObject.SetActive(false);
    }

    /// <summary>
    /// A start time already past finishes the count at the next frame the panel shows.
    /// </summary>
    public void updateCountDown(string beginTimeStr)
    {
        DateTime beginTime = Convert.ToDateTime(beginTimeStr);
        TimeSpan ts = beginTime.Subtract(DateTime.Now);
        endTime = Time.time + (float)Math.Ceiling(ts.TotalSeconds);
        counting = true;
        CancelInvoke("FinishCountDown");
        ShowLeftTime();
    }

    public void RetriggerCountDownFinishCallbackWithDelay(float delay)
    {
        CancelInvoke("FinishCountDown");
        Invoke("FinishCountDown", delay);
    }

    void Update()
    {
        if (!counting)
            return;
        ShowLeftTime();
        if (Time.time >= endTime)
        {
            counting = false;
            FinishCountDown();
        }
    }

    /// <summary>
    /// For example, 93784 s left (1 day 2 h 3 min 4 s) shows 1 天 2 时 3 分, and 3725 s shows
    /// 1 时 2 分 5 秒.
    /// </summary>
    private void ShowLeftTime()
    {
        long left = (long)Math.Ceiling(endTime - Time.time);
        if (left < 0)
            left = 0;
        long days = left / (24 * 3600);
        long hours = left % (24 * 3600) / 3600;
        long minutes = left % 3600 / 60;
        long seconds = left % 60;
        if (days >= 1)
        {
            SetCells(days, "天", hours, "时", minutes, "分");
        }
        else
        {
            SetCells(hours, "时", minutes, "分", seconds, "秒");
        }
    }

    private void SetCells(long value1, string unit1, long value2, string unit2, long value3, string unit3)
    {
        cell1Label.text = value1.ToString();
        cell1UnitLabel.text = unit1;
        cell2Label.text = value2.ToString();
        cell2UnitLabel.text = unit2;
        cell3Label.text = value3.ToString();
        cell3UnitLabel.text = unit3;
    }

    private void FinishCountDown()
    {
        if (CountDownFinishCallback != null)
        {
            CountDownFinishCallback();
        }
    }
}
