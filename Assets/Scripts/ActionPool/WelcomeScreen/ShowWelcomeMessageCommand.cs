/*
 * Loads the welcome message window prefab, builds it with its sub-prefabs through the injector,
 * and wraps it in a window descriptor. It then passes the window to the window manager through a
 * signal and sends a welcome-page analytics event tagged "message".
 */
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.ActionPool.WelcomeScreen;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.ActionPool.WelcomeScreen
{
	public class ShowWelcomeMessageCommand : Command
	{
		[Inject]
		public ShowWindowSignal ShowWindowSignal { get; set; }

		[Inject]
		public IInjector Injector { get; set; }

		[Inject]
		public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[Inject]
		public AnalyticsEvents AnalyticsEvents { get; set; }

		public override void Execute()
		{
			// Resources.Load returns null when no asset exists at this path. The as-cast also
			// gives null when the asset is not a GameObject.
			var kosturaWindow = GameObjectHelper.InstantiateWithSubPrefabs (Resources.Load ("Prefabs/ActionPool/WelcomeScreen/WelcomeMessageWindow") as GameObject, Injector);
			var kosturaWindowVO = new WindowContentVO (kosturaWindow, false, Window.OTHER, true);
			ShowWindowSignal.Dispatch (kosturaWindowVO);
			AnalyticsEvents.SendShowWelcomePageEvent("message");
		}
	}
}
