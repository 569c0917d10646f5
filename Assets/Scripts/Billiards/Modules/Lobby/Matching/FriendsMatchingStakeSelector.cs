/*
 * Hides its own GameObject when Apply runs and TableConnectionModel reports a game that is not
 * ranked; ranked games leave it unchanged.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Lobby.Matching;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
namespace Assets.Scripts.Billiards.Modules.Lobby.Matching
{
    public class FriendsMatchingStakeSelector : MonoBehaviour, IBeforSpawner
    {
        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }


        /// <summary>
        /// Implements IBeforSpawner; TableConnectionModel must already be injected when this is
        /// called.
        /// </summary>
        public void Apply()
        {
            if (!TableConnectionModel.IsRankedGame)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
