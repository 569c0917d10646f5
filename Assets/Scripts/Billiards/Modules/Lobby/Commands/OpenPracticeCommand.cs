/*
 * Opens single-player practice. It loads the singleplayer table prefab from Resources, builds its
 * table context from this command's injector and binds its instances. No connection check is made,
 * and a missing prefab leaves the lobby unchanged.
 */
using Assets.Scripts.Billiards.App.Models;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using Assets.Scripts.Billiards.Modules.Table.Context;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.SceneAnimationManager;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Commands
{
	public class OpenPracticeCommand : Command
	{
		[Inject]
		public IInjector Injector { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public TableConnectionModel TableConnectionModel { get; set; }

		public override void Execute()
		{
			GameObject tablePrefab = Resources.Load<GameObject>("Prefabs/Table/Singleplayer/SingleplayerTableScene");

			if(tablePrefab)
			{
				GameObject go = GameObject.Instantiate(tablePrefab);

				var view = go.GetComponent<TableContextView>();
				// The view is injected before CreateContext, so its dependencies exist when the
				// context starts.
				Injector.Inject(view);
				go.transform.localPosition = new Vector3(0f, 0f, 0f);
				view.CreateContext();

				GameObjectHelper.BindInstances(go);

				AnimationBetweenScene script = go.GetComponentInChildren<AnimationBetweenScene>();
				
                if (script != null)
					script.DisableCameras();
			}
		}
	}
}
