/*
 * Applies a cup status message to CupModel.PlayersStatus. Winners are merged through
 * CheckAddWinners, players are created or updated by user id, and bracket slots are created or
 * updated by round and row. The three parts run in that order, and PlayersStatusUpdateSignal fires
 * only when all three succeed. Any exception is logged with the full message data and the signal
 * is skipped, but changes the earlier parts already wrote to the model stay in place.
 */
using System;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Cup;
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Commands
{
    class ParsePlayersStatusUpdateCommand : Command
    {
        [Inject]
        public JSON Data { get; set; }

        [Inject]
        public CupModel CupModel { get; set; }

        [Inject]
        public PlayersStatusUpdateSignal PlayersStatusUpdateSignal { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        public override void Execute()
        {
            try
            {
                // Each of "winners", "players" and "cup" must hold a list of entries, because the
                // parsers iterate that list directly.
                ParseWinnersInCup(Data["winners"]);
                ParsePlayersInCup(Data["players"]);
                ParseSlotInCup(Data["cup"]);

                PlayersStatusUpdateSignal.Dispatch();
            }
            catch (Exception excp)
            {
                Debug.LogWarningFormat("Exception: {0} \nData: {1}", excp.Message, Data.Print(true));
            }
        }

        private void ParseWinnersInCup(JSON data)
        {
            foreach (JSON entry in data.list)
            {
                // JSON numbers are read as floating-point values and truncated to int.
                var winner = (int) entry["winner_id"].n;
                var round = (int)entry["round_id"].n;

                var winnerData = new WinnersInCup(winner, round);
                CupModel.PlayersStatus.CheckAddWinners(winnerData);
            }
        }

        private void ParsePlayersInCup(JSON data)
        {
            foreach (JSON entry in data.list)
            {
                PlayerInCup player;
                int userID = (int) entry["user_id"].n;
                // Existing players are updated in place, so references held elsewhere see the new
                // values.
                if (CupModel.PlayersStatus.Players.ContainsKey(userID))
                {
                    player = CupModel.PlayersStatus.Players[userID];
                }
                else
                {
                    player = new PlayerInCup();
                    player.UserId = userID;
                    CupModel.PlayersStatus.Players.Add(player.UserId, player);
                    player = CupModel.PlayersStatus.Players[userID];
                }
                // Level is always set to 1 here; no level field is read from the entry.
                player.UserLevel = 1;
                player.UserGamesWon = (int) entry["user_games_won"].n;
                player.UserTotalWonCoins = (int)entry["user_games_played"].n;
                player.UserTotalWonCoins = (int) entry["user_total_won_coins"].n;
                player.ImgUrl = entry["img_url"].str;
                player.UserName = entry["user_name"].str;
                player.Country = entry["country"].str;
                player.Connected = entry["connected"].b;
            }
        }

        private void ParseSlotInCup(JSON data)
        {
            foreach (JSON entry in data.list)
            {
                int round = (int)entry["round"].n;
                int row = (int)entry["row"].n;

                // Slots are keyed by the pair of round and row. A new slot is added only when no
                // existing one matches, so repeated messages do not create duplicate slots.
                SlotInCup slot = GetSlot(round, row);
                if (slot == null)
                {
                    slot = new SlotInCup();
                    slot.Round = round;
                    slot.Row = row;
                    CupModel.PlayersStatus.Cups.Add(slot);
                }
                slot.LeftPlayerId = (int)entry["left_player_id"].n;
                slot.RightPlayerId = (int)entry["right_player_id"].n;
            }
        }

        /// <summary>
        /// Linear search over all slots; returns null when no slot matches both the round and the
        /// row.
        /// </summary>
        private SlotInCup GetSlot(int round, int row)
        {
            foreach (var slot in CupModel.PlayersStatus.Cups)
            {
                if (slot.Round == round && slot.Row == row)
                    return slot;
            }

            return null;
        }
    }
}
