/*
 * Contract for initialising a results entry from a flag telling whether it is the player, a
 * results model and a nickname.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.ActionPool.ResultsScreen
{
    public interface IPlayerResults
    {
        void Init(bool IsPlayer, PlayerGameResultsModel resultsModel, string nickname);
    }
}
