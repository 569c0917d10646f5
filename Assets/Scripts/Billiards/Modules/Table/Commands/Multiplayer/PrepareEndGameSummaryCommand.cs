/*
 * Decides what the player sees after a multiplayer game. Tournament games go straight to the
 * results screen. Other games wait a short delay, then show the pending achievements window once
 * if achievements are waiting. When that window is confirmed, or at once if there is none, the
 * results screen follows, plus the warmup bonus when flagged. The command stays retained across
 * the delay and the achievements window.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using DG.Tweening;
using strange.extensions.command.impl;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class PrepareEndGameSummaryCommand : Command
    {
        private const float PENDING_ACHIEVEMENTS_DELAY = 0.35f;

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }
        
        [Inject]
        public PendingAchievementsModel PendingAchievementsModel { get; set; }
        
        [Inject]
        public ShowResultsScreenSignal ShowResultsScreenSignal { get; set; }
        
        [Inject]
        public ShowPendingAchievementsScreenSignal ShowPendingAchievementsScreenSignal { get; set; }
        
        [Inject]
        public ShowWarmupBonusSignal ShowWarmupBonusSignal { get; set; }
        
        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        public override void Execute()
        {
            if (TableConnectionModel.IsTournament)
            {
                ShowResultsScreenSignal.Dispatch();
            }
            else
            {
                DOVirtual.DelayedCall(PENDING_ACHIEVEMENTS_DELAY, ContinueWithPendingAchievements);
                // Retain keeps the command alive after Execute returns so the delayed callback can
                // run; the Release in OnPendingAchievementsShown balances it.
                Retain();
            }
        }

        private void ContinueWithPendingAchievements()
        {
            if (PendingAchievementsModel.HasPendingAchievements() && !PendingAchievementsModel.AchievementsChecked)
            {
                // AchievementsChecked is set before dispatching, so a later summary does not show
                // the achievements window again.
                PendingAchievementsModel.AchievementsChecked = true;
                ShowPendingAchievementsScreenSignal.Dispatch(OnPendingAchievementsShown);
            }
            else
            {
                OnPendingAchievementsShown();
            }
        }

        private void OnPendingAchievementsShown()
        {
            ShowResultsScreenSignal.Dispatch();

            if (PlayerGamestateModel.ExtrasModel.ShouldShowWarmupBonus)
            {
                // The flag is cleared first, so the warmup bonus is shown at most once.
                PlayerGamestateModel.ExtrasModel.ShouldShowWarmupBonus = false;
                ShowWarmupBonusSignal.Dispatch();
            }
            
            Release();
        }
    }
}
