/*
 * Slides the animated object horizontally between its starting x and an off-screen x computed in
 * Start. Awake destroys the object when deleteOnPool is set. Unlike the fade and slide-down
 * animations, the out slide does not deactivate the object.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations
{
	public class TopBarSlideAnimation : TopBarAnimation
	{
		private RectTransform rectTransform;
		private GameObject paddingHorizontal;
		[SerializeField] private bool animateLeft;
		[SerializeField] private bool deleteOnPool;
		private float inPosX;
		private float outPosX;
		private RectTransform paddingHorizontalRect;

		protected override void Awake()
		{
			base.Awake();

			if (deleteOnPool)
			{
				Destroy(gameObject);
			}
		}

		protected override void Start()
		{
			base.Start();
			// GetContent on the animated object supplies the padding object whose width enters the
			// right-side offset.
			paddingHorizontal = animatedObject.GetComponent<GetContent>().Content;
			paddingHorizontalRect = paddingHorizontal.GetComponent<RectTransform>();
			rectTransform = animatedObject.GetComponent<RectTransform>();
			inPosX = rectTransform.anchoredPosition.x;

			if (animateLeft)
			{
				// Sliding left, the out x is the start x minus three quarters of the width; for
				// example, x 100 and width 200 give -50.
				outPosX = rectTransform.anchoredPosition.x - (rectTransform.sizeDelta.x * 0.75f);
			}
			else
			{
				// Otherwise the full width plus the padding object's width is subtracted; for
				// example, x 100, width 200 and padding 40 give -140.
				outPosX = rectTransform.anchoredPosition.x - rectTransform.sizeDelta.x - (paddingHorizontalRect.sizeDelta.x);
			}

			if (SetOutState)
			{
				AnimateOut(0);
			}
		}

		public override void AnimateIn(float duration)
		{
			DOTween.Kill(this);
			rectTransform.DOAnchorPosX(inPosX, duration).SetTarget(this);
		}

		public override void AnimateOut(float duration)
		{
			DOTween.Kill(this);
			rectTransform.DOAnchorPosX(outPosX, duration).SetTarget(this);
		}

	}
}
