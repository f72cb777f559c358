// Stand-in for the HUDFPS frames-per-second counter script: counts frames over each interval; draws nothing.
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
    public float updateInterval = 0.5f;

    private float accum;
    private int frames;
    private float fps;

    void Update()
    {
        accum += Time.unscaledDeltaTime;
        frames++;
        if (accum >= updateInterval)
        {
            fps = frames / accum;
            accum = 0;
            frames = 0;
        }
    }
}
