/*
 * Singleton UI component holding a Text field and a log entry point.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugPanel : SingletonMono<DebugPanel>
{

    Text txt;

    void Start()
    {
    }
    public void log(string s)
    {
    }
}
