/*
 * Passes Unity's mouse-down on this object's collider on as the MouseDown event, if anything
 * subscribes.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PocketDeclaration
{
	public class HitAreaController : MonoBehaviour
	{
		public event Action MouseDown;
		public void OnMouseDown()
		{
            if (MouseDown != null)
            {
                MouseDown();
            }
		}
	}
}
