/*
 * Ties the back button of the top bar to UpdateBackButtonStateSignal. The base controller animates
 * it in when the signal carries true and out when it carries false.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations.Controllers
{
	public class TopBarBackButtonAnimationController : TopBarInOutAnimationController
	{
		protected override Signal<bool> TopBarUpdateSignal { get { return UpdateBackButtonStateSignal; } }

		[Inject]
		public UpdateBackButtonStateSignal UpdateBackButtonStateSignal { get; set; }
	}
}
