/*
 * Ties the avatar part of the top bar to UpdateAvatarStateSignal. The base controller animates it
 * in when the signal carries true and out when it carries false.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations.Controllers
{
	public class TopBarAvatarSlideDownAnimationController : TopBarInOutAnimationController
	{
		protected override Signal<bool> TopBarUpdateSignal { get { return UpdateAvatarStateSignal; } }

		[Inject]
		public UpdateAvatarStateSignal UpdateAvatarStateSignal { get; set; }
	}
}
