/*
 * For tournament games, sets the spawner's prefab to the serialized cup results prefab before
 * spawning. For other games, the spawner keeps whatever prefab it already had.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
	public class CupResultsSelector : StrangeBehaviour, IBeforSpawner
    {
        [SerializeField] private GameObject prefab;

        public CupResultsSelector()
        {
        }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }
        [Inject]
        public Model.GameResultsModel GameResultsModel { get; set; }

        public void Apply()
        {
            if (TableConnectionModel.IsTournament)
            {
                PrefabSpawner spawner = GetComponent<PrefabSpawner>();
                {
                    spawner.Prefab = prefab;
                }

            }
        }
    }
}
