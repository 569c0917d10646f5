/*
 * Opens the pre-matching window. It loads the prefab from Resources, takes an instance from the
 * global pool with fresh injection, activates it at the scene root, and closes all open windows.
 * It then shows the new window with a close callback that puts the instance back into the pool.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.ActionPool.PreMatching.Commands
{
    public class OpenPrematchingWindowCommand : Command
    {
        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        [Inject]
        public CloseAllWindowsSignal CloseAllWindowsSignal { get; set; }

        [Inject]
        public PoolGlobal PoolGlobal { get; set; }

        public override void Execute()
        {
			var windowTemplate = (GameObject)Resources.Load ("Prefabs/ActionPool/PreMatching/PreMatchingWindow");
            var pool = PoolGlobal.GetPool(windowTemplate);
            // Re-injecting the pooled instance gives it this context's current bindings, even when
            // it is a reused object.
            var window = pool.GetPooledObject(x => x.Reinject(Injector));
            window.SetActive(true);
            // A null parent detaches the window from any parent it had while pooled.
            window.transform.SetParent(null);
            var contentVo = new WindowContentVO(window, 
                false, 
                Window.OTHER, 
                false, 
                () => {
                        // Runs on close, so the same instance is reused the next time the command
                        // executes.
                        pool.ReturnPooledObject(window);
                     });
            // Open windows are closed before this one is shown.
            CloseAllWindowsSignal.Dispatch();
            ShowWindowSignal.Dispatch(contentVo);
        }
    }
}
