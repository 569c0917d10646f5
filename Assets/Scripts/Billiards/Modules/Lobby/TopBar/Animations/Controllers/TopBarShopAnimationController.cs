/*
 * Shop counters controller driven by UpdateShopCountersStateSignal. Unlike the base class, when
 * all windows close it animates the counters out at the fast speed instead of asking the app state
 * animation controller.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations.Controllers
{
	public class TopBarShopAnimationController : TopBarInOutAnimationController
	{
		protected override Signal<bool> TopBarUpdateSignal { get { return UpdateShopCountersStateSignal; } }

		[Inject]
		public UpdateShopCountersStateSignal UpdateShopCountersStateSignal { get; set; }

		protected override void OnAllWindowsClosed()
		{
			topbarAnimation.AnimateOut(WindowAnimationModel.AnimationSpeed.Fast);
		}
	}
}
