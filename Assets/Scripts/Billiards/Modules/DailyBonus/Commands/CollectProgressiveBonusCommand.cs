namespace Assets.Scripts.Billiards.Modules.DailyBonus.Commands
{
	using Assets.Scripts.Billiards.App.Services.Player;
	using strange.extensions.command.impl;

	/// <summary>
	/// Asks the server to collect today's progressive bonus; the reply comes back on OnCollectProgressiveBonusSignal.
	/// </summary>
	public class CollectProgressiveBonusCommand : Command
	{
		[Inject]
		public IPlayerService PlayerService { get; set; }

		public override void Execute ()
		{
			PlayerService.CollectProgressiveBonus ();
		}
	}
}
