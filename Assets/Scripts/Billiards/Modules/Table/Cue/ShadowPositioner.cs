/*
 * Each frame, pins this object 0.03 units below the target object on y, so it follows the target.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
	public class ShadowPositioner : MonoBehaviour
	{
		[SerializeField]
		private GameObject alignTo;

		private void Update() 
		{
			transform.position = alignTo.transform.position + new Vector3(0, -0.03f, 0);
		}
	}
}
