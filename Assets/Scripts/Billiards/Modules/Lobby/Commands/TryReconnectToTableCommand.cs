/*
 * Asks the player whether to return to a table by showing a reconnect window with the
 * IDS_TRY_RETURN_TO_TABLE text. Only when its callback runs is the top window closed and
 * ReconnectingToTableSignal dispatched with the same ReconnectData.
 */
using strange.extensions.command.impl;

using Assets.Scripts.Billiards.App.Models;

using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.WindowManager;

using Assets.Scripts.Common.Modules.LanguageSettings.Model;

using strange.extensions.injector.api;

using Assets.Scripts.Billiards.Modules.Rankings.Views;

using UnityEngine.Events;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.Modules.Lobby.Commands
{
	public class TryReconnectToTableCommand : Command
	{
		[Inject]
		public ReconnectToTableVO ReconnectData { get; set; }

		[Inject]
		public ReconnectingToTableSignal ReconnectingToTableSignal { get; set; }

		[Inject]
		public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

		[Inject]
		public ShowReconnectWindowSignal ShowReconnectWindowSignal { get; set; }

		public override void Execute()
		{
			ShowReconnectWindowSignal.Dispatch("IDS_TRY_RETURN_TO_TABLE", StartReconnecting);
		}

		private void StartReconnecting()
		{
			// Closing comes first; dispatching first could let a window opened by the reconnect
			// flow become the top one and be closed instead.
			CloseTopWindowSignal.Dispatch();
			ReconnectingToTableSignal.Dispatch(ReconnectData);
		}
	}
}
