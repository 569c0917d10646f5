/*
 * Moves a spawned bonus item toward a CounterAnimationIcon with a DOTween move over the VO's
 * animationTime. On each update it retargets the tween if the icon has moved, giving the tween
 * only the time that is left. Kill, complete and pause all call back to the icon, which removes
 * and destroys this object.
 */
using Assets.Scripts.Billiards.App.Signals;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.TopBar.Counters
{
    public class FlyToAnimationObject : MonoBehaviour
    {
        public float realTweenElapsedTime;
        public Vector2 tweenEndPosition;

        public Tweener tween;
        public CounterAnimationIcon targetObject;
        public BonusAnimationSignalVO animationVO;

        public void SetupAnimation(CounterAnimationIcon targetObject, BonusAnimationSignalVO animationVO)
        {
            this.targetObject = targetObject;
            this.animationVO = animationVO;

            tween = transform.DOMove(targetObject.transform.position, animationVO.animationTime);
            tween.SetEase(Ease.InOutSine);
            tween.SetTarget(this);
            tween.SetAutoKill(true);

            tween.OnUpdate(TweenUpdateFunction);
            tween.OnKill(TweenOnKillFunction);
            tween.OnComplete(TweenOnKillFunction);
            tween.OnPause(TweenOnKillFunction);
            realTweenElapsedTime = 0f;

            // This starts as the spawn position, so the first update that finds the icon somewhere
            // else retargets the tween.
            tweenEndPosition = transform.position;
        }

        private void TweenUpdateFunction()
        {
            UpdateTweenEndPosition();
        }

        private void UpdateTweenEndPosition()
        {
            if (tweenEndPosition != (Vector2)targetObject.transform.position)
            {
                // Example: with animationTime 1 and a retarget after 0.4 seconds, the running
                // total becomes 0.4, and the new tween gets 0.6 seconds starting from the current
                // position.
                realTweenElapsedTime += tween.Elapsed(true);
                tweenEndPosition = targetObject.transform.position;
                var restOfAnimationTime = animationVO.animationTime - realTweenElapsedTime;

                tween.ChangeEndValue(targetObject.transform.position, restOfAnimationTime, snapStartValue: true);
            }
        }

        void TweenOnKillFunction()
        {
            targetObject.OnTweenKill(this);
        }
    }
}
