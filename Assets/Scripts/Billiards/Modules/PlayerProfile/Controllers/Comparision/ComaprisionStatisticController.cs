/*
 * Collects the ComaprisionTwoValues components on the same object once in Awake, and asks each to
 * re-check its value whenever UpdateModel is called.
 */
using Assets.Scripts.Billiards.Modules.PlayerProfile.Tabs;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Comparision
{
	public class ComaprisionStatisticController : MonoBehaviour
	{
		private ComaprisionTwoValues[] ComaprisionTwoValues;
		private void Awake()
		{
			ComaprisionTwoValues = GetComponents<ComaprisionTwoValues>();
		}

		public void UpdateModel()
		{
			foreach (var comaprision in ComaprisionTwoValues)
			{
				comaprision.CheckValue();
			}
		}
	}
}
