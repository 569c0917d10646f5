/*
 * Fades the animated object's CanvasGroup in and out. AnimateIn reactivates the object before
 * fading to 1, and AnimateOut fades to 0 and then deactivates it through OnOutComplete. Each call
 * first kills the tweens targeted at this component, so a newer call replaces a running fade.
 */
using UnityEngine;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations
{
	public class TopBarFadeAnimation : TopBarAnimation
	{
		private CanvasGroup canvasGroup;

		protected override void Start()
		{
			base.Start();
			canvasGroup = animatedObject.GetComponent<CanvasGroup>();

			if (SetOutState)
			{
				SetInvisible(false);
			}
		}

		protected override void OnDestroy()
		{
			this.DOKill();

			base.OnDestroy();
		}

		private void SetInvisible(bool checkDeactive = false)
		{
			canvasGroup.alpha = 0;
			// A zero duration hides the object at once and still deactivates it on completion.
			AnimateOut(0);
		}

		public override void AnimateIn(float duration)
		{
			animatedObject.SetActive(true);
			DOTween.Kill(this);
			canvasGroup.DOFade(1, duration).SetTarget(this);
		}

		public override void AnimateOut(float duration)
		{
			DOTween.Kill(this);
			canvasGroup.DOFade(0, duration).SetTarget(this).OnComplete(OnOutComplete);
		}

	}
}
