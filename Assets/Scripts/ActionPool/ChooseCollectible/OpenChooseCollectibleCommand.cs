/*
 * Opens the collectible shop window. It loads the prefab from Resources, takes an instance from
 * the matching pool, detaches it to the scene root, and shows it after closing all open windows.
 */
using Assets.Scripts.Billiards.App.BilliardResources;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.Events;
using Resources = UnityEngine.Resources;

namespace Assets.Scripts.ActionPool.ChooseCollectible
{
	public class OpenChooseCollectibleCommand : Command
	{
		[Inject]
		public IInjector Injector { get; set; }

		[Inject]
		public PoolGlobal PoolGlobal { get; set; }
		
		[Inject]
		public ShowWindowSignal ShowWindowSignal { get; set; }

		[Inject]
		public CloseAllWindowsSignal CloseAllWindowsSignal { get; set; }

		public override void Execute()
		{
			
			var prefab = (GameObject) Resources.Load("Prefabs/ActionPool/ChooseCollectible/ChooseCollectibleWindow");
			var pool = PoolGlobal.GetPool(prefab);
			var window = pool.GetPooledObject(x => GameObjectHelper.Reinject(x, Injector));
			
			window.SetActive(true);
			// SetParent(null) moves the pooled instance out of any container and to the root of
			// the scene hierarchy.
			window.transform.SetParent(null);

			var windowContent = new WindowContentVO(window, false, Window.OTHER, false,
				new UnityAction(() =>
					{
						// Returning the window to the same pool on close lets the next open reuse
						// this instance.
						pool.ReturnPooledObject(window);
					}
				));
			
			CloseAllWindowsSignal.Dispatch();
			ShowWindowSignal.Dispatch(windowContent);
		}

	}
}
