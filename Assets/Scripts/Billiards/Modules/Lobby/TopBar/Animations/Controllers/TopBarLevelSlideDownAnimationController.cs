/*
 * Ties the level part of the top bar to UpdateLevelStateSignal. The base controller animates it in
 * when the signal carries true and out when it carries false.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations.Controllers
{
	public class TopBarLevelSlideDownAnimationController : TopBarInOutAnimationController
	{
		protected override Signal<bool> TopBarUpdateSignal { get { return UpdateLevelStateSignal; } }

		[Inject]
		public UpdateLevelStateSignal UpdateLevelStateSignal { get; set; }
	}
}
