/*
 * Singleton holder whose Initialize and Shutdown only write a log message, and whose OnInit hook
 * does nothing.
 */
using UnityEngine; 
using Singleton;

public class GlobalMonoBehaviour : Singleton<GlobalMonoBehaviour>
{
    
    public GlobalMonoBehaviour() { }

    protected override void OnInit()
    {
       
    }
   
    public void Initialize()
    {
        Debug.Log("Initializing...");

    }

    public void Shutdown()
    {
        Debug.Log("Shutting down...");       
    }
}
