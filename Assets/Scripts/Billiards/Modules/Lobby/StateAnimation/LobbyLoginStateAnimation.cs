/*
 * Animates the login screen. Entering fades in the logos, background and login buttons; a change
 * of the login flag swaps the login buttons for a progress indicator; exit fades everything out.
 * Tweens on the two logo images are tied to this component through SetTarget, so OnDestroy can
 * kill them with this.DOKill, along with the tweens on the two content groups, before
 * unsubscribing from the login flag.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Common.Animations;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.StateAnimation
{
	public class LobbyLoginStateAnimation : StrangeBehaviour, IAnimation, IForceInject
	{
		[SerializeField] private CanvasGroup LoginButtonsContent;
		[SerializeField] private CanvasGroup IndicatorContent;
		[SerializeField] private CanvasGroup Logo;
		[SerializeField] private CanvasGroup GameDesireLogo;
		[SerializeField] private CanvasGroup Background;
		/// <summary>
		/// Duration in seconds of the crossfade run when the login flag changes.
		/// </summary>
		private float animationTime = 1f;

		[Inject]
		public LoginModel LoginModel { get; set; }

		[Inject]
		public ConnectToInternetModel ConnectToInternetModel { get; set; }
		
		protected override void Start()
		{
			base.Start();
			LoginModel.IsLoggedIn.ValueChanged += OnLoggedIn;
		}

		protected override void OnDestroy()
		{
			LoginButtonsContent.DOKill();
			IndicatorContent.DOKill();
			this.DOKill();

			LoginModel.IsLoggedIn.ValueChanged -= OnLoggedIn;
			base.OnDestroy();
		}

		private void OnLoggedIn()
		{
			if (LoginModel.IsLoggedIn)
			{
				// Activated before fading so the indicator is visible during its fade-in. On
				// logout it is deactivated only after its fade to 0 completes.
				IndicatorContent.gameObject.SetActive(true);
			}

			LoginButtonsContent.DOFade(LoginModel.IsLoggedIn ? 0 : 1, animationTime);
			IndicatorContent.DOFade(LoginModel.IsLoggedIn ? 1 : 0, animationTime).OnComplete(() => {
				if (!LoginModel.IsLoggedIn)
				{
					IndicatorContent.gameObject.SetActive(false);
				}
			});

			FadeOutLogos(animationTime);
		}

		public Tweener AnimationIn(float duration = 0.3f)
		{
			// When RunAnimation is false no tweens start and the caller gets null instead of a
			// tweener.
			if (RunAnimation)
			{
				Logo.alpha = 0;
				LoginButtonsContent.alpha = 0;
				Background.alpha = 0;
				IndicatorContent.gameObject.SetActive(false);

				Logo.DOFade(1, duration);
				Background.DOFade(1, duration);
				LoginButtonsContent.DOFade(1, duration); ;
				GameDesireLogo.alpha = 0;
				// The returned tween lets the caller wait on the in-animation; the other fades
				// share its duration.
				return GameDesireLogo.DOFade(1, duration);
			}
			else
			{
				return null;
			}
		}

		public Tweener AnimationOut(float duration = 0.3f)
		{
			LoginButtonsContent.DOFade(0, duration);
			FadeOutLogos(duration);

			return IndicatorContent.DOFade(0, duration).OnComplete(() =>
			{
				IndicatorContent.gameObject.SetActive(false);
				// The background starts fading only after the indicator fade completes, so the
				// full exit takes two durations.
				Background.DOFade(0, duration);
			});
		}

		private bool RunAnimation
		{
			get
			{
				if (!ConnectToInternetModel.CanConnectToInternet.Value)
				{
					return true;
				}
				
				if (Application.internetReachability == NetworkReachability.NotReachable)
				{
					return true;
				}
				else return true;
			}
		}

		private void FadeOutLogos(float time)
		{
			Logo.GetComponentInChildren<UnityEngine.UI.Image>().DOFade(0, time).SetTarget(this);
			GameDesireLogo.GetComponent<UnityEngine.UI.Image>().DOFade(0, time).SetTarget(this);
		}
	}
}
