/*
 * Runs when the table tutorial ends and chooses where the app goes next. A player who has not yet
 * finished the tutorial and has a daily bonus pending is shown the bonus ticket screen. In that
 * case the tutorial ends only after the bonus is claimed, and only if the app is still in the
 * tutorial state; in every other case it ends at once. Ending clears TutorialReady, then either
 * goes back if the tutorial was already finished or heads to matching with a zero stake, and only
 * after that marks the tutorial finished.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Model;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Commands
{
    public class TableTutorialEndedCommand : Command
    {
        [Inject] public AppStateModel AppStateModel { get; set; }
        [Inject] public AppTutorialModel AppTutorialModel { get; set; }
        [Inject] public PlayerGamestateModel PlayerGamestateModel { get; set; }
        [Inject] public ShowDailyBonusTicketScreenSignal ShowDailyBonusTicketScreenSignal { get; set; }
        [Inject] public AnalyticsEvents AnalyticsEvents { get; set; }
        [Inject] public AnalyticsService AnalyticsService { get; set; }
        [Inject] public ICoroutineRunner RoutineRunner { get; set; }
        [Inject] public DailyBonusModel DailyBonusModel { get; set; }
        [Inject] public ProgressiveBonusCollectedSignal ProgressiveBonusCollectedSignal { get; set; }
        [Inject] public ABTestModel ABTestModel { get; set; }

        public override void Execute()
        {
            SendAnalyticsTutorialEndEvent();

            if (AppTutorialModel.TutorialFinished == false && DailyBonusModel.HasBonusToCollect)
            {
                ShowDailyBonusTicketScreenSignal.Dispatch();
                // AddOnce makes a single claim end the tutorial at most once.
                ProgressiveBonusCollectedSignal.AddOnce(onClaimed);
            }
            else
            {
                EndTutorial();
            }            
        }

        private void onClaimed(List<IDailyBonusReward> rewards)
        {
            // A claim that arrives after the app has left the tutorial state does nothing.
            if(AppStateModel.FSM.CurrentState == AppStates.TUTORIAL)
            {
                EndTutorial();
            }
        }

        private void EndTutorial()
        {
            AppTutorialModel.TutorialReady = false;
            // Must run before FinishTutorial, because it reads TutorialFinished to tell a replay
            // from a first run; for example, a first run still sees false and proceeds to
            // matching.
            ManageAfterTutorialState();
            AppTutorialModel.FinishTutorial();
        }

        private void ManageAfterTutorialState()
        {
            if (AppTutorialModel.TutorialFinished)
            {
                AppStateModel.FSM.ChangeState(AppTransitions.GO_BACK);
            }
            else
            {
                ProcedeToMatching();
            }
        }

        private void ProcedeToMatching()
        {
            ProcedeToMatchingPool();
        }

        private void ProcedeToMatchingPool()
        {
            AppStateModel.CurrentStake = 0;
            AppStateModel.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING);
        }

        private void SendAnalyticsTutorialEndEvent() {
        }
    }
}
