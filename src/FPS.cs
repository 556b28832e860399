/*
 * Caps the frame rate at 60 and draws a blue frames-per-second label, recomputed every half second
 * of real time as frames counted divided by seconds elapsed.
 */
using UnityEngine;

public class FPS : MonoBehaviour 
{
    private float fUpdateInterval = 0.5f;
    private float fLastInterval;
    private int fFrames;
    private float fps;

    public Rect rectFPS;

    private void Start()
	{
		Application.targetFrameRate = 60;
	}

    private void Update()
    {
        fFrames++;
        float time = Time.realtimeSinceStartup;
        if (time > fLastInterval + fUpdateInterval)
        {
            // For example, 31 frames over 0.52 s gives about 59.6.
            fps = fFrames / (time - fLastInterval);
            fFrames = 0;
            fLastInterval = time;
        }
    }

    private void OnGUI()
    {
        GUI.color = Color.blue;
        GUI.Label(rectFPS, fps.ToString());
    }
}
