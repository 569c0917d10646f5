/*
 * Spins the object about its local Y axis at 20 degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class planet_rotation_1 : MonoBehaviour 
{
	public planet_rotation_1() {
	}
	
	public virtual void Start() {
	}
	
	public virtual void Update() {
		base.transform.Rotate(0, 20 * Time.deltaTime, 0);
	}
	
	public virtual void Main() {
	}
}
