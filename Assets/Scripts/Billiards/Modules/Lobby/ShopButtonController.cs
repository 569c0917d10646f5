/*
 * Drives a lobby button that opens the shop on a set tab and, when the feature is on, nudges the
 * player toward the shop with a tooltip. Start wires the click handler. If a
 * ButtonTooltipController sits on the same object, Start also re-checks the tooltip on every app
 * state change, and OnDestroy undoes both. The tooltip check passes only in the main lobby or cup
 * table select, while no tooltip is showing and the shop has not been seen. A PlayerPrefs flag
 * makes the timed first-time tooltip appear once, and after enough games a persistent tooltip is
 * shown instead.
 */
using System;
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Tooltip;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
	public class ShopButtonController : StrangeBehaviour
	{
		[SerializeField] private Button button;
		/// <summary>
		/// Tab the shop opens on, or switches to if the shop window is already open.
		/// </summary>
		public ShopType ShopType;

		/// <summary>
		/// PlayerPrefs key that holds 1 once the first-time tooltip has been shown; a missing key
		/// reads as 0.
		/// </summary>
		private const string FIRST_TIME_SHOP_TOOLTIP_SEEN = "first_time_shop_tooltip_seen";
		/// <summary>
		/// Games played needed: from 1 the one-time timed tooltip can appear, and from 10 the
		/// persistent one.
		/// </summary>
		private const int GAMES_TO_FIRST_TIME_TOOLTIP = 1;
		private const int GAMES_TO_PERSISTING_TOOLTIP = 10;

		[Inject]
		public ShowShopSignal showShopSignal { get; set; }

		[Inject]
		public ShopStateModel shopStateModel { get; set; }

		[Inject]
		public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { get; set; }

		[Inject]
		public WindowManagerModel WindowManager { get; set; }

		[Inject]
		public ShopSelectedFromTopbarSignal shopSelectedSingal { get; set; }

		[Inject]
		public AnalyticsService AnalyticsService { get; set; }

		[Inject]
		public AnalyticsEvents AnalyticsEvents { get; set; }

		[Inject]
		public ShopModel ShopModel { get; set; }

		[Inject]
		public PlayerGamestateModel playerGamestateModel { get; set; }

		[Inject]
		public ChangeStateSignal ChangeStateSignal { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public FeaturesAvailabilityModel FeaturesAvailabilityModel { get; set; }

		private ButtonTooltipController buttonTooltipController;

		protected override void Start()
		{
			base.Start();
			buttonTooltipController = GetComponent<ButtonTooltipController>();
			button.onClick.AddListener(OnButtonPressed);
			// Runs the check once right away, so the tooltip can appear without waiting for a
			// state change.
			SetupTooltipShowing();
		}

		private void SetupTooltipShowing()
		{
			if (buttonTooltipController != null)
			{
				// The listener is added only when a tooltip component exists, and OnDestroy
				// removes it under the same condition, so add and remove stay paired.
				ChangeStateSignal.AddListener(OnAppStateChanged);
			}

			CheckShouldShowTooltip();
		}

		private void OnAppStateChanged(FSMStateChangedArgs<AppStates, AppTransitions> obj)
		{
			CheckShouldShowTooltip();
		}

		private void CheckShouldShowTooltip()
		{
			if (!FeaturesAvailabilityModel.IsFeatureAvailable(FeatureType.SHOP_TOOLTIP))
			{
				return;
			}

			if (!IsInCorrectState() || buttonTooltipController == null || buttonTooltipController.TooltipVisible || ShopModel.ShopWasSeenByPlayer)
			{
				return;
			}

			// With GamesPlayed 3 and the flag unset, the first-time tooltip shows and sets the
			// flag. Later checks at 3 games match neither branch. From 10 games the persistent
			// tooltip shows each time the earlier checks pass.
			if (playerGamestateModel.PlayerGameplayModel.GamesPlayed >= GAMES_TO_FIRST_TIME_TOOLTIP && !HasSeenFirstTimeTooltip())
			{
				ShowFirstTimeTooltip();
			}
			else if (playerGamestateModel.PlayerGameplayModel.GamesPlayed >= GAMES_TO_PERSISTING_TOOLTIP)
			{
				buttonTooltipController.ShowTooltip();
			}
		}

		private bool IsInCorrectState()
		{
			AppStates currentState = AppStateModel.FSM.CurrentState;

			return currentState == AppStates.MAIN_LOBBY || currentState == AppStates.CUP_TABLE_SELECT;
		}

		private void ShowFirstTimeTooltip()
		{
			// The flag is written and saved before showing, so the first-time tooltip is not
			// repeated even if the app closes right after.
			PlayerPrefs.SetInt(FIRST_TIME_SHOP_TOOLTIP_SEEN, 1);
			PlayerPrefs.Save();

			buttonTooltipController.ShowTooltipWithTimeout();
		}

		private static bool HasSeenFirstTimeTooltip()
		{
			return PlayerPrefs.GetInt(FIRST_TIME_SHOP_TOOLTIP_SEEN, 0) == 1;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			button.onClick.RemoveListener(OnButtonPressed);

			if (buttonTooltipController != null)
			{
				ChangeStateSignal.RemoveListener(OnAppStateChanged);
			}
		}

		private void OnButtonPressed()
		{
			PlayButtonClickSoundSignal.Dispatch();
			// The tooltip event's condition reads TooltipVisible, so it runs before DestroyTooltip
			// hides the tooltip.
			SendTooltipAnalyticsEvent();
			SendButtonClickedAnalyticsEvent();
			DestroyTooltip();

			// If the shop is already the active window, the tab is switched only when the
			// requested one differs. Otherwise the tab is stored first so the shop opens on it.
			if (WindowManager.CurrentActiveWindow().Equals(Window.SHOP))
			{
				if (shopStateModel.GetShopState() != ShopType)
				{
					shopSelectedSingal.Dispatch(ShopType);
				}
			}
			else
			{
				shopStateModel.SetShopState(ShopType);
				showShopSignal.Dispatch();
			}
		}

		private void DestroyTooltip()
		{
			if (buttonTooltipController != null)
			{
				buttonTooltipController.HideTooltip();
			}
		}

		private void SendTooltipAnalyticsEvent()
		{
			if (buttonTooltipController != null && buttonTooltipController.TooltipVisible)
			{
			}
		}

		private void SendButtonClickedAnalyticsEvent()
		{
		}
	}
}
