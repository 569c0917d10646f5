/*
 * Opens the tutorial table from the TutorialTableScene prefab. It instantiates the prefab at the
 * origin, injects the view and creates its context, binds instances and disables any
 * AnimationBetweenScene cameras. If the prefab cannot be loaded nothing happens.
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
	public class OpenTutorialCommand : Command
	{
		[Inject]
		public IInjector Injector { get; set; }

		[Inject]
		public TableConnectionModel TableConnectionModel { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		public override void Execute()
		{
			GameObject tablePrefab = Resources.Load<GameObject>("Prefabs/Table/Tutorial/TutorialTableScene");

			if(tablePrefab)
			{
				GameObject go = GameObject.Instantiate(tablePrefab);

				var view = go.GetComponent<TableContextView>();
				Injector.Inject(view);
				go.transform.localPosition = new Vector3(0f, 0f, 0f);
				view.CreateContext();

				GameObjectHelper.BindInstances(go);

				AnimationBetweenScene script = go.GetComponentInChildren<AnimationBetweenScene>();
				
				// Cameras are disabled only when some child carries AnimationBetweenScene;
				// otherwise this step is skipped.
				if(script != null)
					script.DisableCameras();
			}
		}
	}
}
