/*
 * Opens the scratch cards window. The prefab is instantiated with injection, but the object shown
 * is the instance created by its PrefabSpawner component rather than the prefab root.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Services.Item;

namespace Assets.Scripts.Billiards.App.Commands
{
	public class ShowScratchcardsWindowCommand : Command
	{
		[Inject]
		public ShowWindowSignal ShowWindowSignal{ get; set; }
		[Inject]
		public IInjector Injector{ get; set; }
        [Inject]
        public IItemService ItemService { get; set; }

		public override void Execute()
		{
            GameObject prefab = GameObjectHelper.InstantiateWithSubPrefabs((GameObject)Resources.Load("Prefabs/Scratch/ScratchCardsWindow"), Injector);
            // CreatedInstance is read right after instantiation, so it must already be set by
            // then.
            ShowWindowSignal.Dispatch(new WindowContentVO(prefab.GetComponent<PrefabSpawner>().CreatedInstance, true, Window.OTHER, true, null));
		}
	}
}
