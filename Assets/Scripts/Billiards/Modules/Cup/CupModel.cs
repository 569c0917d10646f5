using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;

namespace Assets.Scripts.Billiards.Modules.Cup
{
    /// <summary>
    /// The cup the player takes part in.
    /// </summary>
    public class CupModel
    {
        private const int FINAL_ROUND = 2;

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        public CupPlayersStatus PlayersStatus = new CupPlayersStatus();

        /// <summary>
        /// Whether back may leave the cup screen now.
        /// </summary>
        public bool canGoBack = true;

        /// <summary>
        /// The player is in play until a match of his has a winner that is not him, or he has won
        /// the final.
        /// </summary>
        public bool mainPlayerStillInPlay
        {
            get
            {
                int playerId = PlayerGamestateModel.PlayerSocialModel.ID;
                foreach (var winner in PlayersStatus.Winners)
                {
                    var slot = PlayersStatus.GetSlotWithPlayerID(playerId, winner.Round);
                    if (slot != null && slot.HasPlayer(winner.Winner) && (winner.Winner != playerId || winner.Round == FINAL_ROUND))
                    {
                        return false;
                    }
                }
                return true;
            }
        }
    }
}
