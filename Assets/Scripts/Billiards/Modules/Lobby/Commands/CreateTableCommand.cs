/*
 * Spawns the multiplayer table connection prefab from Resources when the player service connection
 * is Ready, and otherwise dispatches CouldntCreateTableSignal. The spawned table builds its own
 * context, wired from this command's injector, and any scene-transition cameras inside it are
 * switched off.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Logic.Models;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using Assets.Scripts.Billiards.Modules.Table.Context;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.SceneAnimationManager;
using Gamedesire.SGS.Applogic;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Lobby.Commands
{
	public class CreateTableCommand : Command
	{
		[Inject]
		public IInjector Injector { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }
		
		[Inject]
		public LogicConnectionStatusModel LogicConnectionStatusModel { get; set; }

		[Inject]
		public CouldntCreateTableSignal CouldntCreateTableSignal { get; set; }

		public override void Execute ()
		{
			if (LogicConnectionStatusModel.PlayerServiceConnectionStatus == SimpleConnectionStatuses.Ready)
            {
				var tablePrefab = UnityEngine.Resources.Load<UnityEngine.GameObject>("Prefabs/Table/Multiplayer/MultiplayerTableConnection");
				// A prefab that fails to load ends the command with no table and no failure
				// signal.
				if(tablePrefab)
				{
					CreateTableFrom(tablePrefab);
				}
            }
			else
				CouldntCreateTableSignal.Dispatch();
		}

		void CreateTableFrom(UnityEngine.GameObject tablePrefab)
        {
				var go = UnityEngine.GameObject.Instantiate(tablePrefab);

				var view = go.GetComponent<TableContextView>();
				// The view is injected before CreateContext, so its injected members are set while
				// the table context is built. BindInstances runs only after that context exists.
				Injector.Inject(view);
				go.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
				view.CreateContext();

				GameObjectHelper.BindInstances(go);

				var scene = go.GetComponentInChildren<AnimationBetweenScene>();
				if(scene != null)
					scene.DisableCameras();

		}
	}
}
