/*
 * Shows an average frames-per-second figure near the bottom-left corner, recomputed every
 * updateInterval seconds.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour {
	
	public float updateInterval = 0.5f;

	float accum = 0f;
	int frames = 0;
	float timeleft;
	
	string format;
	
	// Use this for initialization
	void Start () 
	{
		timeleft = updateInterval;  
	}
	
	// Update is called once per frame
	void Update () 
	{
		timeleft -= Time.deltaTime;
    	// Adds each frame's rate scaled by timeScale. Dividing by the frame count gives the mean,
    	// so frames at 50 and 30 average to 40.
    	accum += Time.timeScale/Time.deltaTime;
    	++frames;		
		
		if( timeleft <= 0.0 )
		{			
			float fps = accum/frames;
			format = string.Format("{0:F2} FPS",fps);
			
			
			timeleft = updateInterval;
        	accum = 0.0f;
        	frames = 0;
		}
	}
	
	void OnGUI()
	{
		GUI.color = Color.black;
		
		// The text stays null until the first interval ends.
		GUI.Label(new Rect(10f, Screen.height - 30, 100f, 30f), format);
	}
}
