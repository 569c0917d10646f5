/*
 * Lobby-side counterpart of the login animation that reacts to the same login flag by crossfading
 * the login buttons and a progress indicator. Entering moves content instead of fading the logos:
 * the login buttons slide to y -75, the logo rises to y 450 while shrinking to scale 0.08, and the
 * second logo drops to y -650. Logo image fades use the fixed animationTime rather than the passed
 * duration, and they target this component so OnDestroy can kill them.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Animations;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.StateAnimation
{
	public class LobbyStateAnimation : StrangeBehaviour, IAnimation
	{
		[SerializeField] private CanvasGroup LoginButtonsContent;
		[SerializeField] private CanvasGroup IndicatorContent;
		[SerializeField] private RectTransform Logo;
		[SerializeField] private RectTransform GameDesireLogo;
		private float animationTime = 1f;

		[Inject]
		public LoginModel LoginModel { get; set; }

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
				IndicatorContent.gameObject.SetActive(true);
			}

			LoginButtonsContent.DOFade(LoginModel.IsLoggedIn ? 0 : 1, animationTime);
			IndicatorContent.DOFade(LoginModel.IsLoggedIn ? 1 : 0, animationTime).OnComplete(() => {
				if (!LoginModel.IsLoggedIn)
				{
					IndicatorContent.gameObject.SetActive(false);
				}
			});

			FadeOutLogos();
		}

		public Tweener AnimationIn(float duration = 0.3f)
		{
			LoginButtonsContent.alpha = 0;
			IndicatorContent.gameObject.SetActive(false);

			LoginButtonsContent.DOFade(1, duration);
			LoginButtonsContent.GetComponent<RectTransform>().DOAnchorPosY(-75, duration).SetEase(Ease.InOutCubic);
			Logo.DOAnchorPosY(450, duration).SetEase(Ease.InOutCubic);
			Logo.DOScale(0.08f, duration);
			// Only this tween is returned, so a caller waiting on it follows the second logo's
			// move. The other tweens share the same duration.
			return GameDesireLogo.DOAnchorPosY(-650, duration);
		}

		public Tweener AnimationOut(float duration = 0.3f)
		{
			LoginButtonsContent.DOFade(0, duration);
			FadeOutLogos();

			// The indicator is deactivated after its fade so it stops drawing.
			return IndicatorContent.DOFade(0, duration).OnComplete(() => IndicatorContent.gameObject.SetActive(false));
		}

		private void FadeOutLogos()
		{
			Logo.GetComponent<UnityEngine.UI.Image>().DOFade(0, animationTime).SetTarget(this);
			GameDesireLogo.GetComponent<UnityEngine.UI.Image>().DOFade(0, animationTime).SetTarget(this);
		}
	}
}
