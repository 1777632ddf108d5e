/*
 * Loads Unity Resources by path and keeps each result in a dictionary, so repeated loads of the
 * same path return the stored object. Init starts a coroutine that asynchronously requests a fixed
 * list of UI prefabs, one after another. Load goes through the singleton instance and falls back
 * to Resources.Load on a miss.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ResManager : SingletonMono<ResManager> {

    private string[] ResourceList = { "UI/CardPanel", "UI/CategoryPanel", "UI/TabPanel", "UI/YKCardItem", "UI/YKCategoryItem", "UI/YKTabItem" };

    private Dictionary<string, Object> ResourcePool = new Dictionary<string, Object>();

    public ResManager() {
    }

    public void Init() {
        AsyncTask.StartCoroutineEx(LoadResources());
    }

    private IEnumerator LoadResources()
    { // 预加载资源
        yield return null;
        foreach (string path in ResourceList)
        {
            ResourceRequest resourceRequest = Resources.LoadAsync(path);
            // Waits for each request to finish before starting the next, so the list loads in
            // order, one at a time.
            while (!resourceRequest.isDone)
            {
                yield return 0;
            }
            yield return null;
        }
    }

    public static Object Load(string resPath)
    {
        return Instance.LoadRes(resPath);
    }

    private Object LoadRes(string resPath)
    {
        if (ResourcePool.ContainsKey(resPath))
        {
            return ResourcePool[resPath];
        }

        // The result is stored even when Resources.Load returns null, so a missing path is not
        // retried on later calls.
        Object res = Resources.Load(resPath);
        ResourcePool[resPath] = res;
        return res;
    }

    public void addRes(string resPath, Object obj)
    {
        // Keeps the first object registered for a path; later calls with the same path are
        // ignored.
        if (!ResourcePool.ContainsKey(resPath))
        {
            ResourcePool.Add(resPath, obj);
        }
    }

    void Start()
    {


    }

    void Update()
    {


    }
}
