using UnityEngine;

/// <summary>
/// Sets up the UT analytics SDK for the app: the security check that signs its reports, and page
/// tracking left to the app (GalnetixUtReportManager reports each page itself); the process end is
/// reported when the app quits.
/// </summary>
public class UtAnalysticReport : MonoBehaviour
{
    void Start()
    {
        GalnetixUtReportManager.CheckSecuritySdk();
        GalnetixUtReportManager.OnTurnOffAutoPageTrack();
    }

    void OnApplicationQuit()
    {
        GalnetixUtReportManager.onKillProcess();
    }
}
