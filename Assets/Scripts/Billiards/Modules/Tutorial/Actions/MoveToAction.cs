/*
 * Moves a transform to a world-space goal over the given duration with InOutSine easing; Finished
 * is raised from the tween's completion callback, so the next step waits until the move ends.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class MoveToAction : ATutorialAction
    {
        private Transform targetTransform;
        private Vector3 goal;
        private float duration;

        public MoveToAction(Transform movingObject, Vector3 moveGoal, float moveDuration)
        {
            targetTransform = movingObject;
            goal = moveGoal;
            duration = moveDuration;
        }

        public override void Perform()
        {
            Tweener aux = targetTransform.DOMove(goal, duration).SetEase(Ease.InOutSine).OnComplete(() =>
            {
                Finished(this);
            });
        }
    }
}
