/*
 * Copies "bonus_interval_duration" from the injected JSON's "progressive_bonus" section into
 * DailyBonusModel. When that section is absent, the model keeps its previous value.
 */
namespace Assets.Scripts.Billiards.Modules.DailyBonus.Commands
{
	using Assets.Scripts.Billiards.Modules.DailyBonus.Models;

	using UnityEngine;

	using strange.extensions.command.impl;

	public class ParseDailyBonusCommand : Command
	{        
		[Inject]
		public JSON jsonData { get; set; }

		[Inject]
		public DailyBonusModel DailyBonusModel { get; set; }

		public override void Execute ()
		{
			ParseDailyBonuses ();
		}

		private void ParseDailyBonuses ()
		{
			JSON progressiveBonus = jsonData ["progressive_bonus"];

			if (progressiveBonus != null) {
				DailyBonusModel.BonusIntervalDuration = (long)progressiveBonus ["bonus_interval_duration"].n;
			}
		}
	}
}
