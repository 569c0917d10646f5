using UnityEngine;
using UnityEngine.UI;
 
[System.Serializable]
public class FPS : MonoBehaviour 
{
	public float updateInterval;
	private float accum; // FPS accumulated over the interval
	private int frames; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	
	public FPS() {
		this.updateInterval = 0.5f;
	}
	
	public virtual void Start() {
		this.timeleft = this.updateInterval;
	}
	
	public virtual void Update() {
		this.timeleft -= Time.deltaTime;
		// Adds this frame's rate, scaled by timeScale so slow motion reads lower.
		this.accum += (Time.timeScale / Time.deltaTime);
		this.frames++;
		// Shows the mean of per-frame rates: frames at 50 and 70 fps show 60.00.
		if (this.timeleft <= 0) {
			this.GetComponent<Text>().text = "FPS - " + (this.accum / this.frames).ToString("f2");
			this.timeleft = this.updateInterval;
			this.accum = 0;
			this.frames = 0;
		}
	}
	
	public virtual void Main() {
	}
}
