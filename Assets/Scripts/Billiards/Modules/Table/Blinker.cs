/*
 * Pulses this object's scale down to targetScale and back to 1 in an endless DOTween sequence,
 * with each half lasting blinkTime seconds.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class Blinker : StrangeBehaviour
	{
		Sequence blink;
		SpriteRenderer sprite;
        
		[SerializeField] float blinkTime = 1f;
		[SerializeField] float targetScale = 0.35f;

		protected override void Start()
        {
			base.Start();
			sprite = GetComponent<SpriteRenderer>();

			blink = DOTween.Sequence();
			blink.Append(transform.DOScale(targetScale, blinkTime));
			blink.Append(transform.DOScale(1, blinkTime));
			blink.SetLoops(-1);
        }

        protected override void OnDestroy()
        {
			base.OnDestroy();
            if (blink != null)
			{
				blink.Kill();
			}
        }

        public void hide()
        {
            // hide pauses the loop and hides the sprite only while it is playing, and show does
            // the reverse only while it is paused, so repeated calls do nothing. Both need Start
            // to have built the sequence first.
            if (blink.IsPlaying())
            {
                sprite.enabled = false;
                blink.Pause();
            }
        }
        
        public void show()
        {
            if (!blink.IsPlaying())
            {
                sprite.enabled = true;
                blink.Play();
            }
        }
	}
}
