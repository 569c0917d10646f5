/*
 * Animates a chat speech bubble, fading and scaling it in and out with DOTween and sizing it to
 * its text. All its tweens target the transform, so DOTween.Kill(transform) cancels any pending
 * fade, scale or auto-hide at once. A shown bubble hides itself after three seconds. A new message
 * on a visible bubble hides it first, then shows the new text after a short pause.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Components;

namespace Assets.Scripts.Billiards.Modules.Table.Chat
{
    public class ChatBubbleView : StrangeBehaviour, IPoolableBehaviour
    {
	    [Inject]
	    public SoundSystem SoundSystem { get; set; }

        [SerializeField]
        Image backgroundImage;
        [SerializeField]
        Text text;
        [SerializeField]
        RectTransform toScale;

        [SerializeField]
        VocabularyTextSetter textSetter;
        [SerializeField]
        CanvasGroup canvasGroup;

        public bool playSoundOnPop;

		string nextTest;
		bool isHidden;

		public ChatBubbleView()
        {
        }

		public bool Right
		{
			set
			{
				// false puts the pivot on the right edge and mirrors the background horizontally;
				// true puts the pivot on the left edge. Both keep the background flipped
				// vertically.
				if (!value)
                {
					toScale.pivot = new Vector2(1f, toScale.pivot.y);
					backgroundImage.transform.localScale = new Vector3(-1, -1, 1);
				}
				else
				{
                    toScale.pivot = new Vector2(0f, toScale.pivot.y);
					backgroundImage.transform.localScale = new Vector3(1f, -1, 1);
				}
			}
		}

        protected override void Start()
        {
			Hide();
        }

        public void StartAfterPool()
        {
            Hide();
        }

        public void OnReturnToPool()
        {
        }

		public void DisplayText(string text)
		{
			if (isHidden)
			{
				properSet(text);
			}
			else
			{
				DOTween.Kill(transform, false);
				// The hide-then-show sequence waits 0.6 seconds, a little longer than the
				// 0.5-second hide tweens.
				var sequence = DOTween.Sequence().SetTarget(transform);
				sequence.AppendCallback(() => Hide());
				sequence.AppendInterval(0.6f);
				sequence.AppendCallback(() => properSet(text));
			}
		}

		void Show()
		{
			toScale.gameObject.SetActive(true);
            DOTween.Kill(transform, false);
			toScale.transform.localScale = new Vector3(1f, 1f, 1f);
			transform.localScale = new Vector3(1f, 1f, 1f);
			isHidden = false;
			DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 1f, 0.5f).SetTarget(transform);
			DOVirtual.DelayedCall(3f, Hide).SetTarget(transform);
		}

		void Hide()
		{
			isHidden = true;
			DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 0f, 0.5f).SetTarget(transform);
			// This scale tween is targeted on transform, so Kill(transform) in Show stops it
			// before its completion can deactivate the bubble.
			toScale.transform.DOScale(1.3f, 0.5f).SetTarget(transform).OnComplete(() =>
			{
                toScale.transform.localScale = new Vector3(1f, 1f, 1f);
                toScale.gameObject.SetActive(false);
			});
		}

		void properSet(string text)
		{
			if (playSoundOnPop)
			{
			    SoundSystem.PlaySound("chat_pop");
			}
            textSetter.IDS = text;
			this.Show();
            toScale.sizeDelta = new Vector2(500, 500);
            // The bubble size is the text's preferred size plus 50 wide and 60 high, e.g. text of
            // 200 by 40 gives 250 by 100. It is set after Show has activated the bubble.
            toScale.sizeDelta = new Vector2(this.text.preferredWidth + 50, this.text.preferredHeight + 60);
        }
    }
}
