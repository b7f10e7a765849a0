using UnityEngine;

public class ShowFPS : MonoBehaviour {
 
    /// How often the fps should be updated
    private float updateInterval = 0.5f;
     
	public tk2dTextMesh Label;

	private float accum = 0;
	private int frames = 0;
	private float timeleft;

    void Start()
    {   
        timeleft = updateInterval;  
    }

    void  Update()
    {
        timeleft -= Time.deltaTime;
        // Adds timeScale/deltaTime each frame, so the result is the mean of per-frame rates,
        // scaled by the time scale. Example: 0.5 timeScale at 60 fps shows 30.
        // Paused frames (no time passes) are left out of the mean.
        if (Time.deltaTime > 0f)
        {
            accum += Time.timeScale/Time.deltaTime;
            ++frames;
        }
         
        // Refreshes every 0.5 s and averages only the frames from that window.
        if( timeleft <= 0.0 )
        {
		    Label.text = "" + (accum/frames).ToString("f2");   

            timeleft = updateInterval;
            accum = 0;
            frames = 0;
        }
    }
     
}
