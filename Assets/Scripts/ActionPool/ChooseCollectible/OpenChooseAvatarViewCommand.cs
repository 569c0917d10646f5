/*
 * Opens the avatar chooser window, taken from an object pool, after closing all other windows.
 */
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
	public class OpenChooseAvatarViewCommand : Command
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
			var prefab = (GameObject) Resources.Load("Prefabs/ActionPool/ChooseCollectible/ChooseAvatarWindow");
			var pool = PoolGlobal.GetPool(prefab);
			// The callback passed to GetPooledObject hands the pooled object to
			// GameObjectHelper.Reinject with this command's injector.
			var window = pool.GetPooledObject(x => GameObjectHelper.Reinject(x, Injector));
			window.SetActive(true);
			window.transform.SetParent(null);

			// The window's close action returns the same object to the pool it came from, so it
			// can be reused the next time the window opens.
			var windowContent = new WindowContentVO(window, false, Window.OTHER, false,
				new UnityAction(() =>
					{
						pool.ReturnPooledObject(window);
					}
				));
			
			CloseAllWindowsSignal.Dispatch();
			ShowWindowSignal.Dispatch(windowContent);
		}
	}
}
