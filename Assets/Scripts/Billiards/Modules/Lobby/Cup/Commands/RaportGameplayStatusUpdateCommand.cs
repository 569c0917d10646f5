/*
 * Builds a cup gameplay report from the current table and sends it through CupService, but only on
 * the client whose turn it is. The report carries the location, the id of the player on turn, the
 * indices of balls still on the table, each player's ball side, and score entries for both
 * players.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Cup;
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Commands
{
    public class RaportGameplayStatusUpdateCommand : Command
    {
        [InjectAttribute]
        public AppStateModel AppStateModel { get; set; }

        [InjectAttribute]
        public PlayerGamestateModel GamestateModel { get; set; }

        [InjectAttribute]
        public TableConnectionModel ConnectionModel { get; set; }

        [InjectAttribute]
        public TableModel TableModel { get; set; }

        [InjectAttribute]
        public PhysicsEngine PhysicsEngine { get; set; }

        [InjectAttribute]
        public CupService CupService { get; set; }


        public override void Execute()
        {
            // Only the player on turn sends a report, so each turn is reported from a single
            // client.
            if (!TableModel.IsMyTurn()) return;

            List<int> ballsOnTable = new List<int>();
            List<CupReportPlayerInfo> playersSides = new List<CupReportPlayerInfo>();
            // The local player comes first and the opponent second, with each side cast from the
            // table's ball assignment.
            playersSides.Add(new CupReportPlayerInfo() { PlayerID = GamestateModel.PlayerSocialModel.ID, PlayerSide = (int)TableModel.PlayerBalls.Value });
            playersSides.Add(new CupReportPlayerInfo() { PlayerID = ConnectionModel.OpponentUserID, PlayerSide = (int)TableModel.OpponentBalls.Value });            

            // Index 0 is never reported. For example, with 16 balls where balls 3 and 7 are under
            // the table, the list is 1, 2, 4, 5, 6 and 8 to 15.
            for (int i = 1; i < PhysicsEngine.Balls.Count; i++)
            {
                bool ballIsOnTable = !PhysicsEngine.Balls[i].IsUnderTable;
                if (ballIsOnTable)
                {
                    ballsOnTable.Add(i);
                }
            }

            // The score entries carry only the player ids.
            List<GameplayPoints> score = new List<GameplayPoints>();
            score.Add(new GameplayPoints() {PlayerId = GamestateModel.PlayerSocialModel.ID});
            score.Add(new GameplayPoints() {PlayerId = ConnectionModel.OpponentUserID});

            CupService.SendGameplayRaport(ConnectionModel.Location, (int)TableModel.PlayerTurnID, ballsOnTable, playersSides, score);
        }

    }
}
