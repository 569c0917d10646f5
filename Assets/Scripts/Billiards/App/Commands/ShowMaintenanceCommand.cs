/*
 * Shows the maintenance waiting window with a countdown. The remaining time is end_time minus
 * current_time, both read as strings of whole numbers from the data object of the injected JSON.
 * The window's controller receives that time along with the injected OnLeftTime callback.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Common.Messages;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class ShowMaintenanceCommand : Command
    {
        [Inject]
        public IInjector Injector{ get; set; }
        [Inject]
        public ShowWindowSignal ShowWindowSignal{ get; set; }
        [Inject]
        public JSON jsonData{ get; set; }
        [Inject]
        public Action OnLeftTime { get; set; }

        public override void Execute()
        {
			// Default used when parsing below throws.
			float leftTime = 300f;
			try
			{
				long curTime = Convert.ToInt64 (jsonData ["data"] ["current_time"].str);
				long endTime = Convert.ToInt64 (jsonData ["data"] ["end_time"].str);
				// For example, current_time "1000" and end_time "1600" give 600; a negative
				// difference is passed on unchanged.
				leftTime = endTime - curTime;
			}
			catch
			{
				// Any exception, such as a missing field or non-numeric text, is logged and the
				// default is kept.
				Debug.LogError ("Maintanance parse error");
			}
            GameObject prefab = GameObjectHelper.InstantiateWithSubPrefabs(Resources.Load<GameObject>("Prefabs/Preloader/CheckMaintenance"), Injector);
            
			// The controller may sit on any child of the instantiated prefab.
			prefab.GetComponentInChildren<MaintenanceWaitingController> ().SetLeftTime (leftTime, OnLeftTime);
            ShowWindowSignal.Dispatch(new WindowContentVO(prefab, true, Window.NONE, true, null));
        }
    }
}
