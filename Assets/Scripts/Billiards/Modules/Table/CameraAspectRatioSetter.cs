/*
 * Forces the serialized camera's aspect ratio to desiredAspect, 1.5 by default, in Awake.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class CameraAspectRatioSetter : MonoBehaviour
	{
		[SerializeField] Camera myCamera;
		public float desiredAspect = 1.5f;


		public void Awake()
		{
			myCamera.aspect = desiredAspect;
		}
	}
}
