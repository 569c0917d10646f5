/*
 * Pulses a sprite by looping a fade to transparent and a growth to scale 2.9, each over two
 * seconds. When the tweens are killed, the color and scale captured in Start are restored.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PocketDeclaration
{
	internal class Pulser : StrangeBehaviour
	{
		[SerializeField]
		private SpriteRenderer spriteRenderer;

		private Vector3 baseScale;
		private Color baseColor;

		private DG.Tweening.Tween tweenAlpha;

		protected override void Start ()
		{
			base.Start();
			this.baseScale = this.transform.localScale;
			this.baseColor = this.spriteRenderer.color;
		}

		public void Play()
		{
			tweenAlpha = DG.Tweening.DOTween.ToAlpha(() => spriteRenderer.color,
				x => spriteRenderer.color = x, 0f, 2f)
				.SetLoops(-1)
				.OnKill(() => 
					{ spriteRenderer.color = baseColor;
					});
			
			this.transform.DOScale(2.9f, 2f)
				.SetLoops(-1)
				.OnKill(() =>
					{ this.transform.localScale = this.baseScale; });
		}

		public void Stop()
		{
			// The scale tween is killed through its transform target and the fade through its
			// stored handle. Their OnKill callbacks restore the base values, so Reset restarts
			// from the original look.
			DG.Tweening.DOTween.Kill(this.transform, false);
			this.tweenAlpha.Kill(false);
		}

		public void Reset()
		{
			this.Stop();
			this.Play();
		}
	}
}
