/*
 * Turns a tap on the daily bonus view into one of two outcomes, chosen from the active day's type
 * and the shared animation state.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Billiards.App.WindowManager;

namespace Assets.Scripts.Billiards.Modules.DailyBonus
{
	public class DailyBonusTapController : StrangeBehaviour
	{
		#region external dependencies

		[Inject]
		public BeginCollectDailyBonusSignal BeginCollectDailyBonusSignal { get; set; }

		[Inject]
		public DailyBonusModel DailyBonusModel { get; set; }

		[Inject]
		public DailyBonusAnimationModel DailyBonusAnimationModel { get; set; }

		[Inject]
		public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

		[Inject]
		public HideDailyBonusTicketsSignal HideDailyBonusTicketsSignal { get; set; }

		#endregion

		DailyBonusInputController inputController;

		#region unity callbacks

		protected override void Start ()
		{
			base.Start();
		
			inputController = GetComponent<DailyBonusInputController>();

			if (inputController != null)
			{
				inputController.Tapped += OnTapped;
			}
		}

		protected override void OnDestroy ()
		{
			if (inputController != null)
			{
				inputController.Tapped	-= OnTapped;
			}
			
			base.OnDestroy();
		}
		#endregion
	
		#region implementation

		void OnTapped ()
		{
			// ActiveDay indexes DailyBonusDays directly, so it must be a valid index whenever a
			// tap arrives.
			bool isDayNomral = DailyBonusModel.DailyBonusDays[DailyBonusModel.ActiveDay].Type == DailyBonusDayType.NORMAL;
			bool isPlayingCollect = DailyBonusAnimationModel.AnimationState == DailyBonusAnimationState.PLAYING_COLLECT;
			// A tap while a normal day's collect animation plays ends the flow: it hides the
			// tickets, closes the top window and marks the animation DONE.
			if (isDayNomral && isPlayingCollect)
			{
				HideDailyBonusTicketsSignal.Dispatch();
				CloseTopWindowSignal.Dispatch();
				DailyBonusAnimationModel.AnimationState = DailyBonusAnimationState.DONE;
			} else
			{
				// Every other case, including a non-normal active day while the collect animation
				// plays, asks for collecting to begin.
				BeginCollectDailyBonusSignal.Dispatch();
			}
		}

		#endregion
	}
}
