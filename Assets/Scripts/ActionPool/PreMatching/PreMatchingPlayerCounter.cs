/*
 * Writes the "players online" text each time the object comes out of the pool. Whether the table
 * connection is a tournament decides which player count GamesInfoModel supplies, and the count is
 * appended through a " {0}" format.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Common.Helpers;
using UnityEngine;



namespace Assets.Scripts.ActionPool.PreMatching
{
    public class PreMatchingPlayerCounter : StrangeBehaviour, IPoolableBehaviour
    {
        [Inject]
        public GamesInfoModel GamesInfoModel { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        /// <summary>
        /// Protected, so subclasses can read the mode and call CountPlayers.
        /// </summary>
        protected bool IsTournament;
        private VocabularyTextSetter TextSetter;

        public void StartAfterPool()
        {
            TextSetter = GetComponent<VocabularyTextSetter>();
            // Read once per activation; a later change to the connection shows only after the next
            // StartAfterPool.
            IsTournament = TableConnectionModel.IsTournament;
            SetText();
        }

        public void OnReturnToPool()
        {
            
        }

        private void SetText()
        {
            TextSetter.Set("IDS_PLAYERS_ONLINE", new AppendTextFormater(string.Empty, " {0}", CountPlayers()));
        }

        protected int CountPlayers()
        {
            if (IsTournament)
            {
                return GamesInfoModel.GetAllTournamentPlayersFor();
            }
            else
            {
                return GamesInfoModel.GetAllPlayersFor();
            }
        }
    }
}
