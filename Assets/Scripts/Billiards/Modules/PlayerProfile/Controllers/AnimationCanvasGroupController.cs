/*
 * Fades a list of canvas groups to full or zero alpha with DOTween, skipping null entries.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
	public class AnimationCanvasGroupController : MonoBehaviour 
	{
		[SerializeField]
		private List<CanvasGroup> CanvasGroupToAnimation;

		public void AnimationIn(float time = 0.3f, float delay = 0.15f)
		{
			for (int index = 0; index < CanvasGroupToAnimation.Count; index++)
			{
				var canvas = CanvasGroupToAnimation[index];
				if (canvas != null)
				{
					// Each group starts index times the delay later: with the defaults, the third
					// group begins after 0.3 seconds and ends at 0.6.
					DOTween.To(() => canvas.alpha, x => canvas.alpha = x, 1, time).SetDelay(index * delay);
				}
			}
		}

		public void AnimationOut(float time = 0.3f)
		{
			for (int index = 0; index < CanvasGroupToAnimation.Count; index++)
			{
				var canvas = CanvasGroupToAnimation[index];
				if (canvas != null)
				{
					// Fading out starts all groups together, with no stagger.
					DOTween.To(() => canvas.alpha, newX => canvas.alpha = newX, 0, time);
				}
			}
		}
	}
}
