/*
 * Shows the multiplayer results screen. It hides the concede control and instantiates the results
 * prefab. It injects the screen and spawns its sub-prefabs, parents it under the table connection
 * object and dispatches it as a RESULT_SCREEN window. Last, it requests a special offer.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class ShowResultsScreenCommand : Command
    {
        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        [Inject]
        public HideConcedeSignal HideConcede { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

		[Inject]
		public GetSpecialOfferSignal GetSpecialOfferSignal { get; set; }

        public override void Execute()
        {
            HideConcede.Dispatch();
            GameObject resultsScreen;
            // All three branches load the same prefab path, so tournament, unranked and ranked
            // games get the same screen.
            if (TableConnectionModel.IsTournament)
            {
                resultsScreen =
                    GameObject.Instantiate(
                        Resources.Load<GameObject>("Prefabs/Table/Multiplayer/ResultsScreen/ResultsScreen"));
            }
            else if (!TableConnectionModel.IsRankedGame)
            {
                resultsScreen =
					GameObject.Instantiate(
						Resources.Load<GameObject>("Prefabs/Table/Multiplayer/ResultsScreen/ResultsScreen"));
            }
            else
            {
                resultsScreen =
                    GameObject.Instantiate(
                        Resources.Load<GameObject>("Prefabs/Table/Multiplayer/ResultsScreen/ResultsScreen"));
            }
            GameObjectHelper.InjectAndSpawnSubPrefabs(resultsScreen, Injector);
            // GameObject.Find matches the table connection object by its name with the (Clone)
            // suffix; if no such object exists, Find returns null and this line throws a
            // NullReferenceException.
            resultsScreen.transform.SetParent(GameObject.Find("MultiplayerTableConnection(Clone)").transform);
            WindowContentVO results = new WindowContentVO(resultsScreen, true, Window.RESULT_SCREEN, false);
            ShowWindowSignal.Dispatch(results);

			// The special offer request is dispatched only after the results window signal.
			GetSpecialOfferSignal.Dispatch();
        }
    }
}
