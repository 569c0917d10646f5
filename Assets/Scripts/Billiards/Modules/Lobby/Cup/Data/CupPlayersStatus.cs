using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Data
{
    /// <summary>
    /// What is known of the running cup: its bracket slots, its players by user id and the match
    /// winners so far.
    /// </summary>
    public class CupPlayersStatus
    {
        public List<SlotInCup> Cups = new List<SlotInCup>();
        public Dictionary<int, PlayerInCup> Players = new Dictionary<int, PlayerInCup>();
        public List<WinnersInCup> Winners = new List<WinnersInCup>();

        /// <summary>
        /// Adds the winner unless that round's winner is already known.
        /// </summary>
        public void CheckAddWinners(WinnersInCup winner)
        {
            if (!Winners.Exists(x => x.Winner == winner.Winner && x.Round == winner.Round))
            {
                Winners.Add(winner);
            }
        }

        /// <summary>
        /// The slot of the given round that the player plays in, or null.
        /// </summary>
        public SlotInCup GetSlotWithPlayerID(int playerId, int round)
        {
            return Cups.Find(x => x.Round == round && x.HasPlayer(playerId));
        }
    }
}
