/*
 * Plain holder for one player's end-of-game outcome and stats. It is filled and read elsewhere,
 * and every value starts as false or zero.
 */
using System;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public class PlayerGameResultsModel
    {
        public PlayerGameResultsModel()
        {
        }

        public Boolean IsWinner { get; set; }
        public Int32 BallsPocketed { get; set; }
        public Int32 LongestRun { get; set; }
        public Int32 Points { get; set; }
        public Int32 MaxBreak { get; set; }
        public Int32 Fouls { get; set; }
        public Boolean PlayerConceded { get; set; }
        public Boolean PlayerDisconnect { get; set; }

        /// <summary>
        /// The string lists the win flag and the five counts. PlayerConceded and PlayerDisconnect
        /// are not part of it.
        /// </summary>
        public override string ToString ()
        {
            return string.Format ("[PlayerGameResultsModel: IsWinner={0}, BallsPocketed={1}, LongestRun={2}, Points={3}, MaxBreak={4}, Fouls={5}]",
                IsWinner, BallsPocketed, LongestRun, Points, MaxBreak, Fouls);
        }
        
    }
}
