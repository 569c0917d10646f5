/*
 * Animates a pooled drag arrow that drifts upward and fades out in a three-second loop, and
 * restarts the loop whenever the drag indicator is turned on.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
    public class DragBallViewArrow : StrangeBehaviour, IPoolableBehaviour
    {

        [Inject]
        public DragModel DragModel { get; set; }

        private DG.Tweening.Sequence sequence;

        public void StartAfterPool()
        {
            // Seconds for one pass of movement and fade.
            float length = 3;

            var target = GetComponent<UnityEngine.SpriteRenderer>();
            target.color = UnityEngine.Color.white;
            // Each pass starts from white and y = 1.05, moves to y = 1.5 and fades to alpha 0.
            transform.localPosition = new UnityEngine.Vector3(0, 1.05f, 0);

            if (sequence != null)
            {
                // An earlier sequence is killed so two loops never drive the same transform.
                sequence.Kill();
            }

            sequence = DOTween.Sequence();
            sequence.Insert(0, transform.DOLocalMoveY(1.5f, length));
            sequence.Insert(0, DOTween.ToAlpha(() => target.color, x => target.color = x, 0, length));
            // -1 loops the sequence without end until it is killed.
            sequence = sequence.SetLoops(-1);
            DragModel.DisplayIndicator.ValueChanged += onValueChanged;
        }

        /// <summary>
        /// The pool calls this to undo StartAfterPool: the listener is removed and the loop
        /// stopped.
        /// </summary>
        public void OnReturnToPool()
        {
            DragModel.DisplayIndicator.ValueChanged -= onValueChanged;
            sequence.Kill();
            sequence = null;
        }

        private void onValueChanged()
        {
            // Restarting only when the indicator turns on makes the arrow begin its loop from the
            // start each time it reappears.
            if (DragModel.DisplayIndicator && sequence != null && gameObject != null)
            {
                sequence.Restart(true);
            }
        }
    }
}
