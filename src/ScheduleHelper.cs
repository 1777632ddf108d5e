using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs an action once after a delay in seconds.
/// </summary>
public class ScheduleHelper : Singleton<ScheduleHelper>
{
    public void PerformActionWithDelay(Action action, float delaySeconds)
    {
        AsyncTask.StartCoroutineEx(DelayCoroutine(action, delaySeconds));
    }

    private IEnumerator DelayCoroutine(Action action, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        action();
    }
}
