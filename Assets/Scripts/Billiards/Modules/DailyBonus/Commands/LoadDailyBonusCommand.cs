namespace Assets.Scripts.Billiards.Modules.DailyBonus.Commands
{
	using Assets.Scripts.Billiards.App.Services.Player;
	using strange.extensions.command.impl;

	/// <summary>
	/// Asks the server for the progressive bonus; the reply comes back on OnGetProgressiveBonusSignal.
	/// </summary>
	public class LoadDailyBonusCommand : Command
	{
		[Inject]
		public IPlayerService PlayerService { get; set; }

		public override void Execute ()
		{
			PlayerService.LoadDailyBonus ();
		}
	}
}
