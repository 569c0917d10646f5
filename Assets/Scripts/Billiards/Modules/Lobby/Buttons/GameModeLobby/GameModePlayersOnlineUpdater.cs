/*
 * SetUpdateData picks which GamesInfoModel count Update reads. It also resets the shown count, so
 * the next frame rewrites the text even if the number is the same. Update polls the model every
 * frame but rebuilds the text only when the count differs from the one shown.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Buttons.GameModeLobby
{
    /// <summary>
    /// Keeps a game mode card's players-online text at the latest count, of ordinary or tournament
    /// tables; it runs only once enabled.
    /// </summary>
    public class GameModePlayersOnlineUpdater : StrangeBehaviour
    {
        [SerializeField]
        private VocabularyTextSetter playersOnlineText;

        [Inject]
        public GamesInfoModel GamesInfoModel { get; set; }

        private bool tournament;
        /// <summary>
        /// This starts at -1, so the first Update writes the text unless the model itself returns
        /// -1.
        /// </summary>
        private int shownCount = -1;

        public void SetUpdateData(bool tournament)
        {
            this.tournament = tournament;
            shownCount = -1;
        }

        /// <summary>
        /// This only hides the text object; Update keeps polling and rewriting it while it is
        /// hidden.
        /// </summary>
        public void SetTextVisibility(bool visible)
        {
            playersOnlineText.gameObject.SetActive(visible);
        }

        private void Update()
        {
            int count = tournament ? GamesInfoModel.GetAllTournamentPlayersFor() : GamesInfoModel.GetAllPlayersFor();
            if (count != shownCount)
            {
                shownCount = count;
                playersOnlineText.Set("IDS_PLAYERS_ONLINE", new AppendTextFormater(string.Empty, " {0}", count));
            }
        }
    }
}
