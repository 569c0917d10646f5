/*
 * Shows the warmup bonus window when it is due. Execute defers the check to a DOTween delayed call
 * instead of running it inline. Only when the extras model asks for the bonus and the app FSM is
 * in MAIN_LOBBY is the flag cleared and ShowWarmupBonusSignal dispatched.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using DG.Tweening;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.Modules.Lobby.Commands
{
	public class CheckWarmupBonusCommand : Command
	{
		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[Inject]
		public ShowWarmupBonusSignal ShowWarmupBonusSignal { get; set; }

		public override void Execute ()
		{
			DOVirtual.DelayedCall(0, CheckForWarmupBonusAndShow);
		}

		void CheckForWarmupBonusAndShow ()
		{
			if (PlayerGamestateModel.ExtrasModel.ShouldShowWarmupBonus && CheckCorrectState())
			{
				// The flag is cleared before dispatching, so the signal's handlers already see it
				// as false.
				PlayerGamestateModel.PlayerGamestate.ExtrasModel.ShouldShowWarmupBonus = false;
				ShowWarmupBonusSignal.Dispatch();
			}
		}

		bool CheckCorrectState()
		{
			AppStates state = AppStateModel.FSM.CurrentState;
			
			bool correctState = state == AppStates.MAIN_LOBBY;

			return correctState;
		}
	}
}
