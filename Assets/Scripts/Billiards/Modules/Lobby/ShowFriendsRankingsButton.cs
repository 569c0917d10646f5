/*
 * Lobby button that dispatches ShowFriendsRankingsSignal on click. The listener is added in Start
 * and removed in OnDestroy, so clicks dispatch only while the object lives.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
	public class ShowFriendsRankingsButton : StrangeBehaviour
	{
		[Inject]
		public ShowFriendsRankingsSignal ShowFriendsRankignsSignal { get; set; }

		[SerializeField]
		private Button button;

		protected override void Start()
		{
			base.Start();
			button.onClick.AddListener(ShowFriendsRankings);
		}

		protected override void OnDestroy()
		{
			button.onClick.RemoveListener(ShowFriendsRankings);
			base.OnDestroy();
		}

		private void ShowFriendsRankings()
		{
			ShowFriendsRankignsSignal.Dispatch();
		}

	}
}
