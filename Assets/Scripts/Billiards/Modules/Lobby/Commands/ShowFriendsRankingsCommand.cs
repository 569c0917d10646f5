/*
 * Sends the friends' rankings request through the player service, then builds the rankings window
 * from its prefab and hands it to the window manager by signal; nothing returned by the request is
 * used before the window is shown.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Lobby.Commands
{
	/// <summary>
	/// Asks the server for the friends' rankings and shows the rankings window; the reply fills
	/// FriendsRankingListModel.
	/// </summary>
	public class ShowFriendsRankingsCommand : Command
	{
		[Inject]
		public IInjector Injector { get; set; }

		[Inject]
		public ShowWindowSignal ShowWindowSignal { get; set; }

		[Inject]
		public IPlayerService PlayerService { get; set; }

		public override void Execute()
		{
			PlayerService.GetFriendRankings();
			// The injector is passed so each sub-prefab of the window gets its injections as it is
			// created.
			GameObject window = GameObjectHelper.InstantiateWithSubPrefabs(Resources.Load<GameObject>(ResourcePath.FRIENDS_RANKINGS + "FriendsRankings"), Injector);
			ShowWindowSignal.Dispatch(new WindowContentVO(window, true, Window.RANKINGS, true));
		}
	}
}
