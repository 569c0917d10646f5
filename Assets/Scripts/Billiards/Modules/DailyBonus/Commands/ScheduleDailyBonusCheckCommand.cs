namespace Assets.Scripts.Billiards.Modules.DailyBonus.Commands
{
	using Assets.Scripts.Billiards.App.Models;
	using Assets.Scripts.Billiards.App.Signals;
	using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
	using DG.Tweening;
	using strange.extensions.command.impl;

	/// <summary>
	/// While no bonus waits, asks for the bonus again when the interval since the last awarded one has run out
	/// (by the server's clock). One check waits at a time: a new schedule replaces the last.
	/// </summary>
	public class ScheduleDailyBonusCheckCommand : Command
	{
		[Inject]
		public DailyBonusModel DailyBonusModel { get; set; }

		[Inject]
		public ServerTimeModel ServerTimeModel { get; set; }

		[Inject]
		public LoadDailyBonusSignal LoadDailyBonusSignal { get; set; }

		public override void Execute ()
		{
			DOTween.Kill (DailyBonusModel);
			if (DailyBonusModel.HasBonusToCollect) {
				return;
			}

			long delay = DailyBonusModel.LastProgressiveBonusAwardedTimestamp + DailyBonusModel.BonusIntervalDuration - ServerTimeModel.Timestamp;
			DOVirtual.DelayedCall (System.Math.Max (delay, 1), LoadDailyBonusSignal.Dispatch).SetTarget (DailyBonusModel);
		}
	}
}
