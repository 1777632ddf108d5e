/*
 * Declares a SingletonMono-based component whose own Start is empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GalnetixEventSystem : SingletonMono<GalnetixEventSystem>
{
    void Start()
    {
        
    }

}
