/*
 * Scales a pooled drag view in and out to follow the drag model's DisplayIndicator flag, and
 * deactivates it once it has shrunk to zero.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
    public class DragBallViewController : StrangeBehaviour, IPoolableBehaviour
    {
        [Inject]
        public DragModel DragModel { get; set; }

        public void StartAfterPool()
        {
            DragModel.DisplayIndicator.ValueChanged += onValueChanged;
            // Called once at once so the view matches the flag's current value before any change.
            onValueChanged();
        }

        public void OnReturnToPool()
        {
            DragModel.DisplayIndicator.ValueChanged -= onValueChanged;
        }

        private void onValueChanged()
        {
            if (!DragModel.DisplayIndicator.Value)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }

        void Show()
        {
            // Activated before the scale tween so the growth is visible.
            gameObject.SetActive(true);
            // Killing without completing drops a running Hide's OnComplete, so an interrupted hide
            // does not deactivate the object afterwards.
            DOTween.Kill(transform, false);
            transform.DOScale(1, 0.2f);
        }

        void Hide()
        {
            DOTween.Kill(transform, false);
            // The object is deactivated only once the scale reaches zero, after 0.2 s.
            transform.DOScale(0, 0.2f).OnComplete(() => gameObject.SetActive(false));

        }
    }
}
