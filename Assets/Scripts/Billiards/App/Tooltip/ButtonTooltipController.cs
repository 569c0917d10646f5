/*
 * Unity behaviour that shows a fading tooltip as a child of its own GameObject, built by the
 * injected TooltipFactory from serialized text ids, anchor and position. ShowTooltip first tears
 * down any existing tooltip, then fades a new one in. HideTooltip fades it out and destroys it
 * when the fade ends. ShowTooltipWithTimeout schedules that hide after
 * TooltipAnimationSpeed.ShowDurationNormal. Every tween is tagged with this component, which lets
 * DOTween.Kill(this) cancel fades and pending hides together.
 */
using Assets.Scripts.Billiards.App.Helpers;
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;

namespace Assets.Scripts.Billiards.App.Tooltip
{
    public class ButtonTooltipController : StrangeBehaviour
    {
        /// <summary>
        /// Passed to the factory, which assigns it to the text's VocabularyTextSetter.IDS.
        /// </summary>
        [SerializeField]
        private string tooltipIds;

        [SerializeField]
        private Vector2 tooltipPosition;

        [SerializeField]
        private AnchorHorizontal anchroHorizontal;
        [SerializeField]
        private AnchorVertical anchroVertical;

        private GameObject tooltip;
        private CanvasGroup tooltipCanvasGroup;

        /// <summary>
        /// Cleared as soon as a hide begins, not after the fade, so TooltipVisible is false while
        /// the tooltip is still fading out.
        /// </summary>
        private bool tooltipVisible;

        [Inject]
        public TooltipFactory TooltipFactory { get; set; }

        public bool TooltipVisible
        {
            get
            {
                return tooltipVisible;
            }
        }

        protected override void Start()
        {
            base.Start();
            this.tooltipVisible = false;
        }

        public void ShowTooltipWithTimeout()
        {
            this.ShowTooltip();
            // Tagged with this so that a new ShowTooltip kills this pending hide; otherwise a
            // stale timer would fade out the newer tooltip.
            DOVirtual.DelayedCall(TooltipAnimationSpeed.ShowDurationNormal, this.HideTooltip).SetTarget(this);
        }

        public void ShowTooltip()
        {
            // Every call builds a new tooltip and overwrites the field, so any earlier instance
            // is removed first.
            if (tooltip != null)
            {
                // Killing first stops a running fade-out from firing DestroyTooltip on the
                // replaced object after the field points at the new tooltip.
                DOTween.Kill(this);
                this.DestroyTooltip();
            }
            GameObject text = this.TooltipFactory.CreateTextForTooltip(tooltipIds);
            tooltip =  this.TooltipFactory.CreateTooltip(
                new Anchor(anchroHorizontal, anchroVertical),
                tooltipPosition, 
                text);
            this.tooltipCanvasGroup = tooltip.GetComponent<CanvasGroup>();
            this.tooltipCanvasGroup.alpha = 0;
            // worldPositionStays false keeps the anchors and anchoredPosition the factory set, now
            // relative to this button.
            this.tooltip.transform.SetParent(gameObject.transform, false);
            this.tooltipCanvasGroup.DOFade(1, 0.5f).SetTarget(this);
            this.tooltipVisible = true;
        }
        
        public void HideTooltip()
        {
            if (tooltip == null)
            {
                return;
            }
            this.tooltipVisible = false;
            // Destruction waits for the 0.5 s fade to finish.
            this.tooltipCanvasGroup.DOFade(0, 0.5f).SetTarget(this).OnComplete(this.DestroyTooltip);
        }

        public void DestroyTooltip()
        {
            if (tooltip == null)
            {
                return;
            }
            this.tooltipVisible = false;
            // The field is not cleared; Unity's null comparison reports a destroyed object as
            // null, which the guards above rely on.
            DestroyObject(tooltip);
        }
    }
}
