/*
 * Drives a top-bar button that opens the shop on a given tab. A click while the shop window is
 * already active dispatches a tab-change signal, but only if another tab is showing. Otherwise the
 * click stores the tab in the shared shop state model and then dispatches the show-shop signal.
 * The button is disabled while shop content switches and re-enabled when switching ends, through
 * listeners added in the post-construct hook and removed on destroy.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers.AppUpdout;
using Assets.Scripts.Billiards.Modules.Shop;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar
{
	public class TopBarShopController : StrangeBehaviour
	{
		/// <summary>
		/// The tab this button selects. It is compared with the shop state model's current tab, so
		/// clicking the tab already shown dispatches nothing.
		/// </summary>
		public ShopType shopType;

		[Inject]
		public ShowShopSignal showShopSignal { get; set; }

		[Inject]
		public ShopStateModel shopStateModel { get; set; }

		[Inject]
		public ShopSelectedFromTopbarSignal shopSelectedSingal { get; set; }

		[Inject]
		public ShopContentSwitchingSignal ShopContentSwitchingSignal { get; set; }

		[Inject]
		public ShopContentSwitchedSignal ShopContentSwitchedSignal { get; set; }
		
		[Inject]
		public LoginFlowFinishedSignal ConnectedToServer { get; set; }

		[Inject]
		public WindowManagerModel WindowManager { get; set; }

		[Inject]
		public strange.extensions.injector.api.IInjector Injector { get; set; }

		private UnityEngine.UI.Button button;
		/// <summary>
		/// Fetched lazily on first access and cached, so later reads reuse the stored reference.
		/// </summary>
		public UnityEngine.UI.Button Button {
			get {
				if (button == null) {
					button = GetComponent<UnityEngine.UI.Button> ();
				}
				return button;
			}
		}

		/// <summary>
		/// Keeps the listeners from being added twice, because OnConnectedToServer re-injects this
		/// object and that can run the post-construct hook again.
		/// </summary>
		private bool initialized = false;
		
		[PostConstruct]
		public void OnPostConstruct()
		{
			if (!initialized)
			{
				initialized = true;
				ShopContentSwitchingSignal.AddListener(OnShopSwitching);
				ShopContentSwitchedSignal.AddListener(OnShopSwitched);
				ConnectedToServer.AddListener(OnConnectedToServer);
			}
		}
		
		private void OnConnectedToServer() 
		{
			// Re-injects this component once the login flow finishes, refreshing its injected
			// properties.
			Injector.Inject(this);
		}
		
		protected override void OnDestroy() 
		{
			ShopContentSwitchingSignal.RemoveListener(OnShopSwitching);
			ShopContentSwitchedSignal.RemoveListener(OnShopSwitched);
			ConnectedToServer.RemoveListener(OnConnectedToServer);
		}

		public void OnGoToShopButtonClicked ()
		{
			var activeWindow = WindowManager.CurrentActiveWindow ();
			if (activeWindow.Equals (Window.SHOP)) {
				var shopType = shopStateModel.GetShopState ();
				if (shopType != this.shopType) {
					shopSelectedSingal.Dispatch (this.shopType);
				}
			} else {
				// The tab is stored before the show signal, so whatever opens the shop can read it
				// from the model.
				shopStateModel.SetShopState (this.shopType);
				showShopSignal.Dispatch ();
			}
		}

		private void OnShopSwitching()
		{
			Button.enabled = false;
		}
		
		private void OnShopSwitched()
		{
			Button.enabled = true;
		}
	}
}
