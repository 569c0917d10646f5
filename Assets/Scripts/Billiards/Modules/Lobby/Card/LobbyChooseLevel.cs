/*
 * Hooks a spawned lobby button so that a click records this component's serialized level as the
 * chosen level and as the stake.
 */
using System;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card
{
    public class LobbyChooseLevel : StrangeBehaviour, IInitializer
    {
        [SerializeField]
        private  LevelType Type;

        [Inject]
        public AppStateModel AppStateModel
        {
            get;
            set;
        }

        [Inject]
        public ChooseLevelModel ChooseLevelModel
        {
            get;
            set;
        }

        public int InitializeOrder
        {
            get
            {
                return 0;
            }
        }

        public void Initialize(GameObject spawnedObject)
        {
            LobbyButton lobbyButton = spawnedObject.GetComponent<LobbyButton>();


            lobbyButton.OnClickAction += () =>
            {
                ChooseLevelModel.ActualLevel = Type;
                // The stake is the numeric value of the enum, so it depends on the order of the
                // LevelType values; for example, a member with value 2 gives a stake of 2.
                AppStateModel.CurrentStake = (int)Type;
            };

        }
    }
}
