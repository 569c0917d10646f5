/*
 * Slides the animated object up out of view and back down. Positions are read in Awake, so they
 * are set before any AnimateIn or AnimateOut call.
 */
using UnityEngine;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations
{
	public class TopBarSlideDownAnimation : TopBarAnimation
	{
		private RectTransform RectTransform;
		private float inPosY;
		private float outPosY;
		[SerializeField] private float offsetY = 1.1f;

		protected override void Awake()
		{
			base.Awake();
			RectTransform = animatedObject.GetComponent<RectTransform>();
			inPosY = RectTransform.anchoredPosition.y;
			// The out y adds the height plus offsetY times the height; with y 0, height 100 and
			// offsetY 1.1 it is 210.
			outPosY = RectTransform.anchoredPosition.y + RectTransform.sizeDelta.y + (RectTransform.sizeDelta.y * offsetY);

			if (SetOutState)
			{
				RectTransform.anchoredPosition = new Vector2(RectTransform.anchoredPosition.x, outPosY);
			}
		}

		public override void AnimateIn(float duration)
		{
			DOTween.Kill(this);

			animatedObject.SetActive(true);
			RectTransform.DOAnchorPosY(inPosY, duration).SetTarget(this);
		}

		public override void AnimateOut(float duration)
		{
			DOTween.Kill(this);
			RectTransform.DOAnchorPosY(outPosY, duration).SetTarget(this).OnComplete(() =>
			{
				// The object is deactivated after sliding out only when SetOutState is set, and
				// AnimateIn reactivates it.
				if (SetOutState)
				{
					OnOutComplete();
				}
			});
		}
	}
}
