/*
 * Scrolls the object's main texture horizontally by a steadily growing offset.
 */
using UnityEngine;

[System.Serializable]
public class animated_water_script : MonoBehaviour 
{
	public float scrollSpeed;
	public float offset;

	public animated_water_script() {
		this.scrollSpeed = 0.5f;
	}
	
	public virtual void Update() {
		// With the default 0.5, offset grows 0.005 texture widths per second.
		this.offset += Time.deltaTime * this.scrollSpeed / 100;
		this.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(this.offset, 0));
	}
	
	public virtual void Main() {
	}
}
