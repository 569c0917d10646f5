/*
 * Links the client to one cup location over the SGS connection inherited from SgsService. It sends
 * match reports and routes incoming logic messages by id. Players status goes out raw on a signal.
 * Gameplay updates are stored on the matching slot before being signalled. Winners are recorded in
 * CupModel before being signalled. A found game fills TableConnectionModel and only then moves the
 * app state machine to connecting to a table.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Commands;
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;
using Gamedesire.SGS.Events;

namespace Assets.Scripts.Billiards.Modules.Cup
{
    /// <summary>
    /// The connection to a cup's location: reports the player's matches, passes on the cup's
    /// players status, match states and winners, and takes the player to the table of his match.
    /// </summary>
    public class CupService : SgsService
    {
        [Inject]
        public CupModel CupModel { get; set; }

        [Inject]
        public ParsePlayersStatusUpdateSignal ParsePlayersStatusUpdateSignal { get; set; }

        [Inject]
        public CupGameplayUpdateSignal CupGameplayUpdateSignal { get; set; }

        [Inject]
        public NewWinnerInCupSignal NewWinnerInCupSignal { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        public override SgsIdentities Identity
        {
            get { return SgsIdentities.CupService; }
        }

        /// <summary>
        /// Sends under the same message id the server uses for incoming gameplay updates. Players
        /// become objects of id and side. Score is reduced to its entries' player IDs in list
        /// order, with no other GameplayPoints field sent.
        /// </summary>
        public void SendGameplayRaport(string location, int currentId, List<int> balls, List<CupReportPlayerInfo> players, List<GameplayPoints> score)
        {
            JSON json = new JSON();
            json.AddField("location", location);
            json.AddField("current_id", currentId);
            json.AddField("balls", IntArray(balls));

            JSON playersJson = new JSON(JSON.Type.ARRAY);
            foreach (var player in players)
            {
                JSON playerJson = new JSON();
                playerJson.AddField("player_id", player.PlayerID);
                playerJson.AddField("player_side", player.PlayerSide);
                playersJson.Add(playerJson);
            }
            json.AddField("players", playersJson);
            json.AddField("score", IntArray(score.Select(x => x.PlayerId)));

            SendMessage("gameplay_status_update", json);
        }

        protected override void HandleOnLogicMessageRecived(object sender, LogicMsgArgs e)
        {
            // The base handler runs first. Then every message's data is parsed as JSON, including
            // ids the switch ignores; ids outside these four cases do nothing further.
            base.HandleOnLogicMessageRecived(sender, e);
            JSON data = new JSON(e.Data);

            switch (e.MessageId)
            {
                case "players_status_update":
                    ParsePlayersStatusUpdateSignal.Dispatch(data);
                    break;
                case "gameplay_status_update":
                    OnGameplayStatusUpdate(data);
                    break;
                case "new_winner":
                    // The winner is recorded on CupModel.PlayersStatus before the signal, so
                    // listeners reading the model already find it.
                    var winner = new WinnersInCup((int)data["winner_id"].n, (int)data["round_id"].n);
                    CupModel.PlayersStatus.CheckAddWinners(winner);
                    NewWinnerInCupSignal.Dispatch(winner);
                    break;
                case "find_game":
                    // The match type stays the cup's, set on entering the cup matching.
                    TableConnectionModel.OpponentUserID = (int)data["opponent_id"].n;
                    TableConnectionModel.Location = data["location_id"].str;
                    // The table config is indexed by the current stake. The state change comes
                    // last, after opponent, location and config are all set.
                    TableConnectionModel.TableConfig = ConfigModel.TableConfigs.TableConfigs[AppStateModel.CurrentStake];
                    AppStateModel.FSM.ChangeState(AppTransitions.CONNECT_TO_TABLE);
                    break;
            }
        }

        /// <summary>
        /// The state is kept on its slot, so a later players status update shows it again; the
        /// slot counts as started only after the first update has been shown.
        /// </summary>
        private void OnGameplayStatusUpdate(JSON data)
        {
            // Players and PlayerSides are parallel arrays built from the same list, so index i of
            // each describes the same player entry.
            var players = data["players"].list;
            var status = new GameplayInCup
            {
                CurrentId = (int)data["current_id"].n,
                Round = (int)data["round"].n,
                Players = players.Select(x => (int)x["player_id"].n).ToArray(),
                PlayerSides = players.Select(x => (int)x["player_side"].n).ToArray(),
                Balls = data["balls"].list.Select(x => (int)x.n).ToArray()
            };

            // The slot is found by the reporting player's id and the round. When none matches, the
            // status is still dispatched but is neither stored nor marked as started.
            var slot = CupModel.PlayersStatus.GetSlotWithPlayerID(status.CurrentId, status.Round);
            if (slot != null)
            {
                slot.lastStatus = status;
            }
            CupGameplayUpdateSignal.Dispatch(status);
            if (slot != null)
            {
                slot.IsGameStarted = true;
            }
        }

        /// <summary>
        /// Each int becomes one JSON number in input order; an empty sequence yields an empty JSON
        /// array.
        /// </summary>
        private static JSON IntArray(IEnumerable<int> values)
        {
            JSON array = new JSON(JSON.Type.ARRAY);
            foreach (var value in values)
            {
                array.Add(new JSON(value));
            }
            return array;
        }
    }
}
