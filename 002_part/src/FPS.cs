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
		this.updateInterval = (float)0.5;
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
			((Text)this.GetComponent<Text>()).text = ("FPS - " + ((float)(this.accum / this.frames)).ToString("f2"));
			this.timeleft = this.updateInterval;
			this.accum = ((int)(float)0);
			this.frames = ((int)(float)0);
		}
	}
	
	public virtual void Main() {
	}
}
