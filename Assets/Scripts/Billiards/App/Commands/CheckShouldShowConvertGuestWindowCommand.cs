/*
 * Offers guest players the account conversion window. It is gated by the GUEST_CONVERT_PROPOSAL
 * feature and by the app being in the main lobby or cup table selection. The after-buy prompt
 * takes priority and opens immediately, while the after-games prompt opens half a second later
 * through DOTween. In both cases the model is told right away that the window was shown in that
 * context, before any delayed dispatch runs.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using DG.Tweening;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class CheckShouldShowConvertGuestWindowCommand : Command
    {
        #region API

        [Inject]
        public ConvertGuestWindowModel ConvertGuestWindowModel { get; set; }

        [Inject]
        public ShowConvertGuestWindowSignal ShowWindowSignal { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public FeaturesAvailabilityModel FeaturesAvailabilityModel { get; set; }

        #endregion API

        /// <summary>
        /// Holds the context of whichever prompt was chosen, so it can be passed to
        /// SetShownInContext.
        /// </summary>
        private GuestConversionWindowContext conversionContext;

        public override void Execute()
        {
            if (!FeaturesAvailabilityModel.IsFeatureAvailable(FeatureType.GUEST_CONVERT_PROPOSAL))
            {
                return;
            }

            if (!IsInCorrectState())
            {
                return;
            }

            if (ConvertGuestWindowModel.ShouldShowAfterBuyPrompt)
            {
                conversionContext = GuestConversionWindowContext.AFTER_BUY;

                ShowWindowSignal.Dispatch();
                ConvertGuestWindowModel.SetShownInContext(true, conversionContext);
            }
            else if (ConvertGuestWindowModel.ShouldShowAfterGamesPrompt)
            {
                conversionContext = GuestConversionWindowContext.AFTER_GAMES;

                DOVirtual.DelayedCall(0.5f, () => ShowWindowSignal.Dispatch());
                ConvertGuestWindowModel.SetShownInContext(true, conversionContext);
            }
        }

        private bool IsInCorrectState()
        {
            var state = AppStateModel.FSM.CurrentState;

            // In any other state, including gameplay, both prompts are skipped silently.
            return state == AppStates.MAIN_LOBBY || state == AppStates.CUP_TABLE_SELECT;
        }
    }
}
