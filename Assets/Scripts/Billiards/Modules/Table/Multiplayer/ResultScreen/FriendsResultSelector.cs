/*
 * For unranked games, sets the spawner's prefab to the serialized friends result prefab before
 * spawning. Ranked games leave the spawner's prefab unchanged.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
	public class FriendsResultSelector : StrangeBehaviour, IBeforSpawner
    {
        [SerializeField] private GameObject prefab;

        public FriendsResultSelector()
        {
        }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        public void Apply()
        {
            if (!TableConnectionModel.IsRankedGame)
            {
                PrefabSpawner spawner = GetComponent<PrefabSpawner>();
                spawner.Prefab = prefab;
            }
        }
    }
}
