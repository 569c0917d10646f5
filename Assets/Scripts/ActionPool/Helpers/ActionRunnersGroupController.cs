/*
 * Calls Run on each serialized runner in array order, so one call triggers the whole group.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.ActionPool.Helpers
{
	public abstract class ActionRunnersGroupController : StrangeBehaviour
	{
		[SerializeField]
		private ActionRunner[] runners;

		//Public Methods
		public void Run()
		{
			foreach(var item in runners)
			{
				item.Run();
			}
		}
	}	
}
