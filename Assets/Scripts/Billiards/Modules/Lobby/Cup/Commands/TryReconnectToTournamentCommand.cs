/*
 * Asks the player whether to return to a tournament and, if they confirm, reconnects using the
 * table and location ids from the injected ReconnectToTournamentVO. Reconnecting closes the
 * prompt, stores the table id as the current stake, moves the app state machine to cup matching,
 * and spawns the cup connector prefab.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Cup;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Commands
{
    public class TryReconnectToTournamentCommand : Command
    {
        [Inject]
        public ReconnectToTournamentVO ReconnectToTournamentVO { get; set; }

        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public ShowReconnectWindowSignal ShowReconnectWindowSignal { get; set; }

        [Inject]
        public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

        public override void Execute()
        {
            ShowReconnectWindowSignal.Dispatch("IDS_TRY_RETURN_TO_TOURNAMENT", StartReconnecting);
        }

        private void StartReconnecting()
        {
            // The prompt is closed here, because an OK button created with DISABLE_CLOSE_ON_CLICK
            // leaves the window open.
            CloseTopWindowSignal.Dispatch();
            AppStateModel.CurrentStake = ReconnectToTournamentVO.tableId;
            AppStateModel.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING_CUP);
            GameObject connectionController = (GameObject)Resources.Load(
                "Prefabs/Lobby/Cup/CupConnector");
            GameObject cupConnector = connectionController.InstantiateWithSubPrefabs(Injector);
            // LocationID is assigned only after the connector has been instantiated and injected,
            // so its Awake runs before this value is set.
            cupConnector.GetComponent<CupConnectionController>().LocationID = ReconnectToTournamentVO.locationId;
        }
    }
}
