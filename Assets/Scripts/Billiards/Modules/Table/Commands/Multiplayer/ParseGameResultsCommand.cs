/*
 * Fills GameResultsModel from a game-results JSON payload. The winner flag for both sides comes
 * from winner_id, then each entry under stats is parsed into either the local player's or the
 * opponent's results model.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class ParseGameResultsCommand : Command
    {
        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public GameResultsModel GameResultsModel { get; set; }

        [Inject]
        public JSON Data { get; set; }

        public override void Execute()
        {
            ParseGameResults(Data);
        }

        private void ParseGameResults(JSON data)
        {
            int playerId = PlayerGamestateModel.PlayerSocialModel.ID;
            int mePayloadKey = playerId;
            // A missing winner_id, or one that differs from the local ID, marks the opponent as
            // winner; winner_id 42 with local ID 42 makes the player the winner.
            bool playerWon = data["winner_id"] != null && (int)data["winner_id"].n == mePayloadKey;
            GameResultsModel.PlayerResultsModel.IsWinner = playerWon;
            GameResultsModel.OpponentResultsModel.IsWinner = !playerWon;
            
            foreach (string payloadKey in data["stats"].keys)
            {
                // Any stats key other than the local ID as a string goes to the opponent model, so
                // with more than two keys a later one overwrites the earlier opponent stats.
                PlayerGameResultsModel player = payloadKey == playerId.ToString() ? GameResultsModel.PlayerResultsModel : GameResultsModel.OpponentResultsModel;
                ParsePlayerStats(player, data["stats"][payloadKey]);
            }
        }

        private void ParsePlayerStats(PlayerGameResultsModel playerGameResultsModel, JSON playerStats)
        {
            playerGameResultsModel.BallsPocketed = ParseInt(playerStats["balls_potted"]);
            playerGameResultsModel.LongestRun = ParseInt(playerStats["longest_run"]);
            playerGameResultsModel.Fouls = ParseInt(playerStats["faults_count"]);
            playerGameResultsModel.PlayerConceded = ParseInt(playerStats["resigned"]) == 1;
            playerGameResultsModel.Points = ParseInt(playerStats["points"]);
            playerGameResultsModel.MaxBreak = ParseInt(playerStats["max_break"]);
        }

        private int ParseInt(JSON objectToCheck)
        {
            // Missing fields read as 0 and the cast truncates, so 3.9 becomes 3; resigned counts
            // as conceded only when it is exactly 1.
            return objectToCheck == null ? 0 : (int)objectToCheck.n;
        }
    }
}
