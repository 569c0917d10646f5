using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
    public interface IPlayerResults
    {
        /// <summary>
        /// Init takes everything at once; there are no separate setters for these models.
        /// </summary>
        void Init( bool IsPlayer, PlayerGameResultsModel resultsModel, PlayerInformationModel playerInformationModel );
    }
}
