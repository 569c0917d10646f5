using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Context;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    /// <summary>
    /// Builds the table when the first ball positions arrive: loads the physics, spawns the table
    /// scene under the table's context view and starts the table.
    /// </summary>
    public class CreateMultiplayerTableCommand : Command
    {
        [Inject]
        public string BallPositions { get; set; }

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public TableStartSignal TableStartSignal { get; set; }

        [Inject]
        public IInjector Injector { get; set; }

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { get; set; }

        public override void Execute()
        {
            TableModel.TableConfig.Value = TableConnectionModel.TableConfig;
            // The physics is loaded here, before the table service applies the received board.
            PhysicsEngine.InitGameMode(BallPositions);
            TableModel.StartGame();

            var table = GameObjectHelper.InstantiateWithSubPrefabs(Resources.Load<GameObject>(ResourcePath.MULTIPLAYER_TABLE), Injector);
            table.transform.SetParent(ContextView.transform, false);
            GameObjectHelper.BindInstances(table);
            ContextView.GetComponent<TableContextView>().BindSceneObjects(table);

            TableStartSignal.Dispatch();
        }
    }
}
