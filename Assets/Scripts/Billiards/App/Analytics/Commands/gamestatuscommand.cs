/*
 * Sends a game-start or game-end analytics event, depending on the app state. Execute sends at
 * once unless the state is GAME_RESULTS; in that state it waits for the next PlayerInfoUpdated
 * dispatch, so the values are read only after that signal. SendAnalyticsEvent gathers location,
 * level, chips, hearts and three power-up slots, then checks the state again to pick the event.
 */
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.ActionPool.PowerUp.Model;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Analytics.Commands
{
    public class GameStatusCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public GameResultsModel GameResultsModel { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public PlayerInfoUpdatedSignal PlayerInfoUpdated { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public ActivePowerupsModel PowerupSlotsModel { get; set; }

        [Inject]
        public ChooseLevelModel ChooseLevelModel { get; set; }

        public override void Execute()
        {
            if (AppStateModel.FSM.CurrentState == AppStates.GAME_RESULTS)
            {
                // AddOnce runs SendAnalyticsEvent for a single dispatch only; if the state has
                // left GAME_RESULTS by then, the state check inside picks another event or none.
                PlayerInfoUpdated.AddOnce(SendAnalyticsEvent);
            }
            else
            {
                SendAnalyticsEvent();
            }
        }

        private void SendAnalyticsEvent()
        {
            string location = TableConnectionModel.Location.ToString();

            string level = ChooseLevelModel.ActualLevel.ToString();
            // Currency values are narrowed to int with explicit casts before sending.
            int chips = (int)PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gamechips;
            int hearts = (int)PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Hearts;
            // Expects slots at indexes 0, 1 and 2.
            string powerup1 = PowerupSlotsModel.Slots[0].Value.ToString();
            string powerup2 = PowerupSlotsModel.Slots[1].Value.ToString();
            string powerup3 = PowerupSlotsModel.Slots[2].Value.ToString();

            // In any state other than PLAYING_GAME or GAME_RESULTS, no event is sent.
            if (AppStateModel.FSM.CurrentState == AppStates.PLAYING_GAME)
            {
                AnalyticsEvents.SendGameStartEvent(level, chips, hearts, powerup1, powerup2, powerup3, location);
            }
            else if (AppStateModel.FSM.CurrentState == AppStates.GAME_RESULTS)
            {
                bool winner = GameResultsModel.PlayerResultsModel.IsWinner;

                // Gold, game-chip and XP earnings are sent as 0; only the trophy value varies.
                int goldEarned = 0;
                int gamechipsEarned = 0;
                int xpEarned = 0;
                int trophy = 0;

                // Trophy points come from the current table's config: the win reward for a winner,
                // otherwise the loss reward.
                if (winner)
                {
                    trophy = TableModel.TableConfig.Value.RewardPointWin;
                }
                else
                {
                    trophy = TableModel.TableConfig.Value.RewardPointLost;
                }

                AnalyticsEvents.SendGameEndEvent(level, winner, goldEarned, gamechipsEarned, xpEarned, trophy, location);
            }
        }
    }
}
