using UnityEngine;

// Attach this script to a GUIText to make a frames/second indicator.
//
// It calculates frames/second over each updateInterval,
// so the display does not keep changing wildly.
//
// It is also fairly accurate at very low FPS counts (<10).
// We do this not by simply counting frames per interval, but
// by accumulating FPS for each frame. This way we end up with
// correct overall FPS even if the interval renders something like
// 5.5 frames.

public class HUDFPS : MonoBehaviour
{
    public float updateInterval = 0.5f;
    private float accum; // FPS accumulated over the interval
    private int frames; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

    void Start()
    {
        // Starts the first measuring interval.
        timeleft = updateInterval;
      
		// Font scales with screen height: a 1080-pixel screen gives size 54.
		transform.GetComponent<GUIText> ().fontSize = Screen.height / 20;

    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Uses instantaneous FPS scaled by timeScale, so paused time (timeScale 0) adds nothing;
        // averaged over frames later.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            float fps = accum / frames;
           string format = string.Format("{0:F2} FPS", fps);
            GetComponent<GUIText>().text = format;

            // Thresholds: under 15 red, 15 to under 25 yellow, else green.
            if (fps < 15)
                GetComponent<GUIText>().material.color = Color.red;
            else
                if (fps < 25)
                    GetComponent<GUIText>().material.color = Color.yellow;
                else
                    GetComponent<GUIText>().material.color = Color.green;
      
            // All three counters reset together so the next average only covers the new interval.
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
}
