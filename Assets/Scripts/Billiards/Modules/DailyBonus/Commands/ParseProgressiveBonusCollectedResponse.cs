/*
 * Handles the reply to a collect request. It clears the collectable flag before parsing, so a
 * failed reply also leaves nothing to collect. On status "OK" only, it parses "awarded_bonuses",
 * stores the local collection time and dispatches ProgressiveBonusCollectedSignal with the
 * rewards.
 */
namespace Assets.Scripts.Billiards.Modules.DailyBonus.Commands
{
	using System;
	using System.Collections.Generic;
	using Assets.Scripts.Billiards.App.Signals;
	using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
	using Assets.Scripts.Common.Helpers;
	using DailyBonus.Models;
	using strange.extensions.command.impl;
	using UnityEngine;

	public class ParseProgressiveBonusCollectedResponse : Command
	{
		[Inject]
		public string response { get; set; }

		[Inject]
		public ProgressiveBonusCollectedSignal ProgressiveBonusCollectedSignal { get; set; }

		[Inject]
		public DailyBonusModel DailyBonusModel { get; set; }

		public override void Execute ()
		{
			DailyBonusModel.HasBonusToCollect = false;

			JSON data = new JSON (response);

			// A reply without "OK" dispatches nothing. The collect controller's one-shot listener
			// then stays waiting and its camera and reward steps do not run.
			if (data.HasField ("status") && data ["status"].str == "OK") {
				List<IDailyBonusReward> rewards = ParseRewards (data ["awarded_bonuses"].list);
				// This uses the device's local clock, not a time sent in the reply.
				DailyBonusModel.LocalLastProgressiveBonusAwardedTimestamp = DateTimeUtil.ToUnixTimestamp (DateTime.Now);
				ProgressiveBonusCollectedSignal.Dispatch (rewards);
			}
		}

		private List<IDailyBonusReward> ParseRewards (List<JSON> rewards)
		{
			List<IDailyBonusReward> result = new List<IDailyBonusReward> ();

			foreach (JSON reward in rewards) {
				DailyBonusReward rewardToAdd = new DailyBonusReward ();
				rewardToAdd.Item = DailyBonusHelper.GetDailyBonusRewardItemTypeEnum (reward ["item"].str);
				rewardToAdd.Quantity = (int)reward ["quantity"].n;
				result.Add (rewardToAdd);
			}

			return result;
		}
	}
}
