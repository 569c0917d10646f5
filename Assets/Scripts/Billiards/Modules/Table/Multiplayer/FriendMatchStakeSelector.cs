/*
 * Runs before the spawner. While the app is connecting to a table for an unranked game, it clears
 * the spawner's prefab so none is given to it; otherwise the prefab stays as set.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer
{
	public class FriendMatchStakeSelector : UnityEngine.MonoBehaviour, IBeforSpawner
    {
        public FriendMatchStakeSelector()
        {
        }
        [Inject]
        public AppStateModel AppStateModel { get; set; }
        [Inject]
        public Model.TableModel TableModel { get; set; }

        public void Apply()
        {
            PrefabSpawner spawner = GetComponent<PrefabSpawner>();
            if (AppStateModel.FSM.CurrentState == AppStates.CONNECTING_TO_TABLE && !TableModel.IsRankedGame)
            {
                spawner.Prefab = null;
            }
        }
    }
}
