/*
 * Turns a server reply about the progressive bonus into DailyBonusModel state. The presence of an
 * "error" field decides whether a bonus can be collected. Only when the reply has the active day,
 * the active week and the bonus list does it go on to rebuild the model's day list, one
 * DailyBonusDay per list entry. In that case it also marks the data as showable, requests a
 * schedule check and announces a ready bonus when one is collectable. Incomplete replies update
 * only the collectable flag and send no signals.
 */
namespace Assets.Scripts.Billiards.Modules.DailyBonus.Commands
{
	using System.Collections.Generic;
	using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
	using Assets.Scripts.Billiards.App.Signals;
	using DailyBonus.Models;
	using strange.extensions.command.impl;

	using UnityEngine;

	public class OnGetProgressiveBonusCommand : Command
	{
		[Inject]
		public string messageParams { get; set; }

		[Inject]
		public DailyBonusModel DailyBonusModel { get; set; }

		[Inject]
		public ScheduleDailyBonusCheckSignal ScheduleDailyBonusCheckSignal { get; set; }

		[Inject]
		public DailyBonusReadySignal DailyBonusReadySignal { get; set; }

		public override void Execute ()
		{
			ParseProgressiveBonuses ();
		}

		private void ParseProgressiveBonuses ()
		{
			JSON data = new JSON (messageParams);

			// Only the field's presence counts here, not its value.
			if (data.HasField ("error")) {
				DailyBonusModel.HasBonusToCollect = false;
			} else {
				DailyBonusModel.HasBonusToCollect = true;
			}

			// The collectable flag set above is kept even when this early return leaves the rest
			// of the model unchanged.
			if (!data.HasField ("active_day") || !data.HasField ("active_week") || !data.HasField ("progressive_bonus")) {
				DailyBonusModel.HasDataToShow = false;
				return;
			}

			// Each reply replaces the day list. A change of week also resets the rewards
			// before the new days are added.
			int lastActiveWeek = DailyBonusModel.ActiveWeek;
			DailyBonusModel.ActiveDay = (int)data ["active_day"].n;
			DailyBonusModel.ActiveWeek = (int)data ["active_week"].n;

			if (lastActiveWeek != DailyBonusModel.ActiveWeek) {
				DailyBonusModel.ResetRewards ();
			}

			// Days are added in the reply's array order, so index i matches array entry i. The
			// collect controller looks up the active day by ActiveDay in this list.
			DailyBonusModel.DailyBonusDays.Clear ();
			foreach (JSON jsonDailyBonusData in data["progressive_bonus"].list) {
				ParseProgressiveBonus (jsonDailyBonusData);
			}	

			// This timestamp is optional, and when it is absent the model keeps its earlier value.
			if (data.HasField ("last_progressive_bonus_awarded_timestamp")) {
				DailyBonusModel.LastProgressiveBonusAwardedTimestamp = (long)data ["last_progressive_bonus_awarded_timestamp"].n;
			}

			DailyBonusModel.HasDataToShow = true;
			// A schedule check is requested on every complete reply, but the ready signal only
			// goes out when the reply had no "error" field.
			ScheduleDailyBonusCheckSignal.Dispatch ();

			if (DailyBonusModel.HasBonusToCollect) {
				DailyBonusReadySignal.Dispatch ();
			}
		}

		/// <summary>
		/// Builds one day from its "bonus_type" and its "rewards" object. Each key in that object
		/// is a reward type that maps to a list of rewards. If two keys map to the same enum value,
		/// the later key overwrites the earlier one through the indexer.
		/// </summary>
		private void ParseProgressiveBonus (JSON data)
		{
			JSON rewardsData = data ["rewards"];

			DailyBonusDay dailyBonusDay = new DailyBonusDay ();
			dailyBonusDay.Type = DailyBonusHelper.GetDailyBonusTypeEnum (data ["bonus_type"].str);

			foreach (string rewardKey in rewardsData.keys) {
				dailyBonusDay.Rewards [DailyBonusHelper.GetDailyBonusRewardTypeEnum (rewardKey)] = ParseRewardsForType (rewardsData [rewardKey]);
			}

			DailyBonusModel.DailyBonusDays.Add (dailyBonusDay);
		}

		/// <summary>
		/// Converts each element of the array into a DailyBonusReward with an item and a quantity,
		/// keeping the array order.
		/// </summary>
		private List<IDailyBonusReward> ParseRewardsForType (JSON data)
		{
			List<IDailyBonusReward> rewards = new List<IDailyBonusReward> ();

			foreach (JSON rewardData in data.list) {
				IDailyBonusReward reward = new DailyBonusReward () {
					Quantity = (int)rewardData ["quantity"].n,
					Item = DailyBonusHelper.GetDailyBonusRewardItemTypeEnum (rewardData ["item"].str)
				};

				rewards.Add (reward);
			}

			return rewards;
		}
	}
}
