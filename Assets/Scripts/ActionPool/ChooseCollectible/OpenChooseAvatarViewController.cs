/*
 * Wires a button to open the avatar chooser by dispatching the show signal. Each press also
 * records a button-click analytics event with the Avatar id.
 */
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.ActionPool.Analytics.Helper;
using Assets.Scripts.ActionPool.Collectible.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.ChooseCollectible
{
	public class OpenChooseAvatarViewController : StrangeBehaviour
	{
		[Inject]
		public ShowChooseAvatarViewSignal ShowChooseAvatarViewSignal { get; set; }
		
		[Inject]
		public AnalyticsEvents AnalyticsEvents { get; set; }

		[Inject]
		public AnalyticsService AnalyticsService { get; set; }

		[SerializeField]
		private Button button;
		
		protected override void Start()
		{
			base.Start();
			// Subscribed in Start and removed in OnDestroy, so the handler lives exactly as long
			// as this component.
			button.onClick.AddListener(OnButtonPressed);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			button.onClick.RemoveListener(OnButtonPressed);
		}

		private void OnButtonPressed()
		{
			ShowChooseAvatarViewSignal.Dispatch();
			SendButtonClickedAnalyticsEvent();
		}
		
		private void SendButtonClickedAnalyticsEvent()
		{
			AnalyticsEvents.SendButtonClickedEvent(ButtonID.Avatar);
		}
	}
}
