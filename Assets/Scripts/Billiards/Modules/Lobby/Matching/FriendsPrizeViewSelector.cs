/*
 * When Apply runs for a game that is not ranked, clears the Prefab of the PrefabSpawner on the
 * same GameObject, leaving that spawner with no prefab; ranked games keep it.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Matching
{
    public class FriendsPrizeViewSelector : MonoBehaviour, IBeforSpawner
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        public void Apply()
        {
            // GetComponent returns null without a PrefabSpawner, so one must sit on this
            // GameObject for unranked games.
            var prefabSpawner = GetComponent<PrefabSpawner>();
            if (!TableConnectionModel.IsRankedGame)
            {
                prefabSpawner.Prefab = null;
            }
        }
    }
}
