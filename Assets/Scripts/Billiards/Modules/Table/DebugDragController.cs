/*
 * Holds a reference to a UI Toggle for other code to read. It has no behaviour of its own.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class DebugDragController : StrangeBehaviour
	{
		public Toggle debugDragToggle;
	}
}
