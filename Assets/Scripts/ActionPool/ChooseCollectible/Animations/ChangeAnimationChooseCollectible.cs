/*
 * Show and Hide each build and return a new DOTween Sequence with nothing appended, so every call
 * gives the caller a fresh, empty sequence.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.ActionPool.ChooseCollectible.Animations
{
    public class ChangeAnimationChooseCollectible
    {
        public Sequence Show()
        {
            Sequence sequence = DOTween.Sequence();
            return sequence;
        }

        public Sequence Hide()
        {
            Sequence sequence = DOTween.Sequence();
            return sequence;
        }
    }
}
