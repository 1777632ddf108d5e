using UnityEngine;

public class runTest : MonoBehaviour
{
    float f_LastInterval;
    int i_Frames;
    float f_Fps;

    public float f_UpdateInterval = 0.5f;


    // Use this for initialization
    void Start()
    {
        // Real time ignores Time.timeScale, so a paused or slowed game still advances this clock.
        f_LastInterval = Time.realtimeSinceStartup;
        i_Frames = 0;
    }

    // Update is called once per frame
    void Update()
    {
        ++i_Frames;

        if (i_Frames > 1000)
        {
            while (true)
            {
                int i = 0;
                i++;
            }
        }
    }
}
