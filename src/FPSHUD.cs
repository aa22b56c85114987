using UnityEngine;

public class FPSHUD : MonoBehaviour
{
    public float updateInterval = 0.5f;
    private float accum; // FPS accumulated over the interval
    private int frames; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

    void Awake()
    {
        useGUILayout = false;
        // Requests 60 frames per second, so readings near 60 are the ceiling rather than spare
        // capacity.
        Application.targetFrameRate = 60;
    }

    void Start()
    {
        if (!guiText)
        {
            Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        }
        timeleft = updateInterval;
    }

    void Update()
    {
        // While paused at time scale 0 the frame time is 0 too: the frame is skipped, so the
        // readout keeps its last value rather than taking in 0/0.
        if (Time.deltaTime <= 0) return;
        timeleft -= Time.deltaTime;
        // This averages per-frame rates scaled by timeScale.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display one fractional digit (F1 format)
            float fps = accum / frames;
            string format = System.String.Format("{0:F1} FPS", fps);
            guiText.text = format;

            // Below 10 is red, 10 up to under 30 is yellow, and 30 or more is green.
            if (fps < 10)
                guiText.material.color = Color.red;
            else
                if (fps < 30)
                    guiText.material.color = Color.yellow;
                else
                    guiText.material.color = Color.green;
            // Reset for next interval
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
}
