/*
 * Before spawning on a tournament result screen, picks which button layout the spawner uses.
 * Outside tournaments, the spawner's prefab is left unchanged.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
	public class CupButtonsSelector : StrangeBehaviour, IBeforSpawner
    {
        [SerializeField] private GameObject twoButtonPrefab;
        [SerializeField] private GameObject singleButtonPrefab;

        public CupButtonsSelector()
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
                // A winner with rounds still to play gets the single-button prefab. A loser, or
                // the winner of the last round, gets the two-button one.
                if (GameResultsModel.PlayerResultsModel.IsWinner && !TableConnectionModel.IsLastRound())
                {
                    spawner.Prefab = singleButtonPrefab;
                }
                else
                {
                    spawner.Prefab = twoButtonPrefab;
                }

            }
        }
    }
}
