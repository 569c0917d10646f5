/*
 * Main top bar controller driven by UpdateTopBarStateSignal. The base class subscribes to the
 * returned signal and animates in on true and out on false.
 */
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations.Controllers
{
	public class TopBarAnimationController : TopBarInOutAnimationController
	{
		protected override strange.extensions.signal.impl.Signal<bool> TopBarUpdateSignal { get { return UpdateTopBarStateSignal; } }

		[Inject]
		public UpdateTopBarStateSignal UpdateTopBarStateSignal { get; set; }
	}
}
