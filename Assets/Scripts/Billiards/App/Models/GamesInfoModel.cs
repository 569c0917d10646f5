/*
 * Holds per-table player counts for regular and tournament eight-ball games, keyed by table
 * number. A single-table lookup returns 0 for an unknown table. The total getters sum every value
 * in the chosen map.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.App.Models
{
    public class GamesInfoModel
    {
        #region pool
        public Dictionary<int,int> eightBallPlayers;
        #endregion

        public Dictionary<int, int> eightBallTournamentPlayers;

        public GamesInfoModel()
        {
            eightBallPlayers = new Dictionary<int, int>();
            eightBallTournamentPlayers = new Dictionary<int, int>();
        }

        public int GetPlayersFor(int table)
        {
            return ReturnPlayersFor(eightBallPlayers, table);
        }

        public int GetAllPlayersFor()
        {
            return ReturnAllPlayerFor(eightBallPlayers);
        }

        /// <summary>
        /// Adds every count in the map; an empty map gives 0.
        /// </summary>
        private int ReturnAllPlayerFor(Dictionary<int,int> playersDictionary)
        {
            int sum = 0;
            foreach (var playersInTable in playersDictionary.Values)
            {
                sum += playersInTable;
            }
            return sum;
        }

        public int GetAllTournamentPlayersFor()
        {
            return ReturnAllPlayerFor(eightBallTournamentPlayers);
        }

        public int GetTournametnPlayersFor(int table)
        {
           return ReturnPlayersFor(eightBallTournamentPlayers, table);
        }

        /// <summary>
        /// A missing table gives 0 instead of throwing KeyNotFoundException.
        /// </summary>
        private int ReturnPlayersFor(Dictionary<int, int> playersDictionary, int table)
        {
            return playersDictionary.ContainsKey(table) ? playersDictionary[table]: 0;
        }

        /// <summary>
        /// Inclusive range: tables 2 to 4 with counts {2:3, 3:0, 4:5} give 8. When firstTable is
        /// greater than lastTable, the loop never runs and the result is 0.
        /// </summary>
        private int ReturnPlayersForTableRange(Dictionary<int, int> playersDictionary, int firstTable, int lastTable)
        {
            int sum = 0;
            for (int table = firstTable; table <= lastTable; ++table)
            {
                sum += ReturnPlayersFor(playersDictionary, table);
            }

            return sum;
        }

    
    }
}
