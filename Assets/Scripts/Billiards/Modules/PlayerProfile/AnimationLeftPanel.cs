/*
 * Animates a side panel after its window's in and out animations. On awake, each button is shifted
 * left by its own width. After the window animates in, the canvas groups fade to full alpha and
 * the buttons slide back to x 0 one after another. After it animates out, running tweens are
 * completed, the groups fade out and each button is moved back by its width once the fade time has
 * passed.
 */
using UnityEngine;
using Assets.Scripts.Billiards.App.WindowManager;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile
{
	public class AnimationLeftPanel : MonoBehaviour,IAfterWindowAnimationIn, IAfterWindowAnimationOut
	{
		[SerializeField]
		private CanvasGroup[] CanvasGroups;
		[SerializeField]
		private RectTransform[] Buttons;

		private void Awake()
		{
			foreach(var rectTransform in Buttons)
			{
				// Example: a button at x 0 that is 200 wide starts at x -200, the offset
				// AfterAnimationIn slides it back from.
				var x = rectTransform.anchoredPosition.x - rectTransform.sizeDelta.x;
				rectTransform.anchoredPosition = new Vector2(x, rectTransform.anchoredPosition.y);
			}
		}

		private void OnDestroy()
		{
			KillAniamtion();
		}

		public void AfterAnimationIn()
		{
			foreach (var canvas in CanvasGroups)
			{
				var cachedcanvas = canvas;
				cachedcanvas.DOFade(1, WindowAnimationModel.AnimationSpeed.Fast).SetTarget(cachedcanvas);
			}

			var index = 0;
			foreach (var rectTransform in Buttons)
			{
				var cachedrectTransform = rectTransform;
				// Buttons are staggered by half the fast duration each: with a duration of 0.4 the
				// delays are 0, 0.2, 0.4 and so on.
				var delay = index * (WindowAnimationModel.AnimationSpeed.Fast / 2);
				cachedrectTransform.DOAnchorPosX(0, WindowAnimationModel.AnimationSpeed.Fast).SetEase(Ease.OutSine).SetDelay(delay);
				index++;
			}
		}

		public void AfterAnimationOut()
		{
			// DOKill with complete set to true jumps running tweens to their end values, so the
			// offsets below are computed from the final slid-in position.
			KillAniamtion();

			foreach (var canvas in CanvasGroups)
			{
				var cachedcanvas = canvas;
				canvas.DOFade(0, WindowAnimationModel.AnimationSpeed.Fast).SetTarget( cachedcanvas);
			}

			foreach (var rectTransform in Buttons)
			{
				var cachedrectTransform = rectTransform;
				var x = rectTransform.anchoredPosition.x - rectTransform.sizeDelta.x;
				// The reset waits for the fade so the button is hidden before it jumps. SetTarget
				// lets KillAniamtion cancel this delayed call.
				DOVirtual.DelayedCall(WindowAnimationModel.AnimationSpeed.Fast, () => 
                {
					cachedrectTransform.anchoredPosition = new Vector2(x, cachedrectTransform.anchoredPosition.y);
                }).SetTarget( cachedrectTransform);
			}
		}

		private void KillAniamtion()
		{
			foreach (var canvas in CanvasGroups)
			{
				canvas.DOKill(true);
			}

			foreach (var rectTransform in Buttons)
			{
				rectTransform.DOKill(true);
			}
		}
	}
}
