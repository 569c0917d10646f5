/*
 * On each spawned lobby button, adds a click handler that fires the serialized app transition on
 * the shared state machine.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card
{
    public class LobbyChangeState : StrangeBehaviour, IInitializer
    {

        [SerializeField]
        Assets.Scripts.Billiards.App.Models.AppTransitions Transition;

        [Inject]
        public AppStateModel AppStateModel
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

            // Every Initialize call adds another handler, so initializing the same button twice
            // fires the transition twice per click.
            lobbyButton.OnClickAction += () =>
            {
                AppStateModel.FSM.ChangeState(Transition);
            };

        }
    }
}
