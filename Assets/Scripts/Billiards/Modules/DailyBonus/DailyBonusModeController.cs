/*
 * Shows or hides its game object once at startup according to whether a daily bonus is waiting to
 * be collected; the serialized flag inverts the rule, so a preview object appears only when
 * nothing is pending.
 */
using UnityEngine;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.DailyBonus
{
	public class DailyBonusModeController : StrangeBehaviour
	{
		#region serialized fields

		[SerializeField]
		bool enableInPreviewMode = false;

		#endregion

		#region external dependencies

		[Inject]
		public DailyBonusModel DailyBonusModel { get; set; }

		#endregion

		#region unity callbacks

		protected override void Start ()
		{
			base.Start();
			EnableInCorrectMode();
		}

		#endregion

		#region implementation
		private void EnableInCorrectMode ()
		{
			if (enableInPreviewMode)
			{
				gameObject.SetActive(!DailyBonusModel.HasBonusToCollect);
			} else
			{
				gameObject.SetActive(DailyBonusModel.HasBonusToCollect);
			}
		}
		#endregion
	}
}
