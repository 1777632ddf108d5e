using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that is not a component, on one shared object.
/// </summary>
public class AsyncTask : SingletonMono<AsyncTask>
{
    public static Coroutine StartCoroutineEx(IEnumerator routine)
    {
        return Instance.StartCoroutine(routine);
    }
}
