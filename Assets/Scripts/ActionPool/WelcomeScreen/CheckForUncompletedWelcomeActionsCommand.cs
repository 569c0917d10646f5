/*
 * Decides which step of first-time onboarding to show next, or finishes onboarding once every step
 * is done. The steps are checked in a fixed order: welcome message, nickname, first avatar, then
 * welcome gift. Only the first missing step is triggered, and the command returns there. The
 * nickname and gift windows dispatch the check signal again when they finish, so each run moves
 * the player one step further. When nothing is left, the top bar is enabled and the main lobby
 * animation state is added.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations.Controllers;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.ActionPool.WelcomeScreen
{
    public class CheckForUncompletedWelcomeActionsCommand : Command
    {
        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public OpenWelcomeMessageSignal OpenWelcomeMessageSignal { get; set; }

        [Inject]
        public OpenChooseNicknameSignal OpenChooseNicknameSignal { get; set; }

        [Inject]
        public ShowClaimWelcomeGiftSignal ShowClaimWelcomeGiftSignal { get; set; }

        [Inject]
        public ShowFirstAvatarSelectWindowSignal ShowFirstAvatarSelectWindowSignal { get; set; }

        [Inject]
        public SetCountersToZeroSignal SetCountersToZeroSignal { get; set; }

        [Inject]
        public UpdateTopBarStateSignal UpdateTopBarStateSignal { get; set; }

        public override void Execute()
        {
            ExtrasModel extrasModel = PlayerGamestateModel.ExtrasModel;

            if (extrasModel.DidShowWelcomeMessage == false)
            {
                this.OpenWelcomeMessageSignal.Dispatch();
                return;
            }
            if (string.IsNullOrEmpty(PlayerGamestateModel.PlayerSocialModel.Nickname))
            {
                this.OpenChooseNicknameSignal.Dispatch();
                return;
            }
            if (extrasModel.DidChooseFirstAvatar == false)
            {
                this.ShowFirstAvatarSelectWindowSignal.Dispatch();
                return;
            }
            // The top bar counters are set to zero before the gift window opens, so that the gift
            // sequence's count signals can animate them.
            if (extrasModel.DidReceiveWelcomeGift == false)
            {
                this.SetCountersToZeroSignal.Dispatch();
                this.ShowClaimWelcomeGiftSignal.Dispatch();
                return;
            }

            // This point is reached only when every onboarding step is done.
            UpdateTopBarStateSignal.Dispatch(true);

            // The top bar animation controller is looked up in the scene. If none exists, the
            // lobby state update is skipped.
            TopBarAnimationController topBarAnimCtrler = GameObject.FindObjectOfType<TopBarAnimationController>();
            if (topBarAnimCtrler != null)
            {
                var appStateController = topBarAnimCtrler.GetComponent<AppStateAnimationController>();

                // The HasState check keeps MAIN_LOBBY from being added twice when this command
                // runs again.
                if (!appStateController.HasState(AppStates.MAIN_LOBBY))
                {
                    appStateController.AddAppState(AppStates.MAIN_LOBBY);
                    appStateController.UpdateAnimationState();
                }

            }          
        }
    }
}
