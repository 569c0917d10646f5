/*
 * Handles the server reply to a tournament subscription. When the status is "Ok", it instantiates
 * the cup connector prefab with injection and hands it the tournament id. Any other status does
 * nothing.
 */
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using Assets.Scripts.Common.Messages;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Cup;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class OnSubscribeToTournamentCommand : Command
    {
        [Inject]
        public string MessageParams{ get; set; }
        [Inject]
        public IInjector Injector{ get; set; }
        
        public override void Execute()
        {
            JSON message = new JSON (MessageParams);

            string status = message ["status"].str;
            string locationID = message ["tournament_id"].str;

            // The comparison is exact and case-sensitive, so "OK" or "ok" takes the do-nothing
            // path.
            if(status=="Ok"){
                GameObject connectorPrefab = (GameObject)Resources.Load("Prefabs/Lobby/Cup/CupConnector");
                GameObject connectorObject = GameObjectHelper.InstantiateWithSubPrefabs (connectorPrefab, Injector);
                // The prefab root must carry a CupConnectionController; the tournament id becomes
                // its LocationID.
                connectorObject.GetComponent<CupConnectionController> ().LocationID = locationID;
            }
        }
    }
}
