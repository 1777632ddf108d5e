using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One loader of the panel queue: loads the prefab at path in the background, then builds its
/// panels in loadDone, which reports the end through _onInitDone.
/// </summary>
public abstract class BaseQueMember
{
    protected string path;
    protected ResourceRequest resourceRequest;
    protected Action<int> _onInitDone;

    protected BaseQueMember()
    {
        initPath();
    }

    protected virtual void initPath()
    {
    }

    protected virtual IEnumerator loadDone()
    {
        yield return null;
    }

    /// <summary>
    /// Runs the whole load; onInitDone is called by loadDone once the panels are built.
    /// </summary>
    public IEnumerator Load(Action<int> onInitDone)
    {
        _onInitDone = onInitDone;
        resourceRequest = Resources.LoadAsync(path);
        while (!resourceRequest.isDone)
        {
            yield return null;
        }
        yield return loadDone();
    }
}
