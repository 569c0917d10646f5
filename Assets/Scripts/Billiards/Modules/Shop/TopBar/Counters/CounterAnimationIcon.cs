/*
 * Base for top-bar icons that play a fly-to-counter effect. When a subclass supplies a bonus
 * animation signal, each dispatch spawns copies of a prefab at the collect button's position, one
 * every 0.25 seconds, and each copy tweens toward this icon. Each spawned FlyToAnimationObject
 * reports back through OnTweenKill, which removes it from the tracking list and destroys it.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.signal.impl;



namespace Assets.Scripts.Billiards.Modules.Shop.TopBar.Counters
{
    public class CounterAnimationIcon : StrangeBehaviour
    {
        [SerializeField]
        private GameObject bonusItemAnimation;

        protected List<FlyToAnimationObject> animatedBonusItems;

        [Inject]
        public ICoroutineRunner CoroutineRunner { get; set; }

        /// <summary>
        /// Subclasses override this to return their signal; the default null means Init and
        /// OnDestroy attach no listener and no animation runs.
        /// </summary>
        protected virtual Signal<BonusAnimationSignalVO> StartCounterBonusAnimationSignal
        {
            get { return null; }
        }

        [PostConstruct]
        public void Init()
        {
            if (StartCounterBonusAnimationSignal != null)
            {
                StartCounterBonusAnimationSignal.AddListener(OnGamechipsAnimation);
            }

            animatedBonusItems = new List<FlyToAnimationObject>();
        }

        protected override void OnDestroy()
        {
            if (StartCounterBonusAnimationSignal != null)
            {
                StartCounterBonusAnimationSignal.RemoveListener(OnGamechipsAnimation);
            }
        }

        protected void OnGamechipsAnimation(BonusAnimationSignalVO signalVO)
        {
            CoroutineRunner.StartCoroutine(RunBonusAnimation(signalVO));
        }

        protected IEnumerator RunBonusAnimation(BonusAnimationSignalVO animationVO)
        {
            // If the parent Canvas has a camera, the screen position is converted to world space
            // and written back into the VO; if it has none, the position is used unchanged.
            var camera = GetComponentInParent<Canvas>().worldCamera;
            if (camera != null)
            {
                animationVO.collectButtonPosition = camera.ScreenToWorldPoint(animationVO.collectButtonPosition);
            }

            // Example: with 4 items, they spawn at 0, 0.25, 0.5 and 0.75 seconds.
            for (int i = 0; i < animationVO.bonusItemsCount; i++)
            {
                AnimateBonusItem(animationVO);
                yield return new WaitForSeconds(0.25f);
            }
        }

        protected void AnimateBonusItem(BonusAnimationSignalVO animationVO)
        {
            var bonusItem = GetNewBonusItem(animationVO.collectButtonPosition);
            bonusItem.SetupAnimation(this, animationVO);
            animatedBonusItems.Add(bonusItem.GetComponent<FlyToAnimationObject>());
        }

        public void OnTweenKill(FlyToAnimationObject animationObject)
        {
            // Unity's object test skips an object that is already destroyed, and Remove returns
            // false if the item is no longer in the list.
            if (animationObject)
            {
                var removed = animatedBonusItems.Remove(animationObject);
                Destroy(animationObject.gameObject);
            }
        }

        private FlyToAnimationObject GetNewBonusItem(Vector2 startingPoint)
        {
            var item = Instantiate(bonusItemAnimation);

            var buttonTopComponent = GetComponentInParent<Canvas>();
            // Passing false keeps the prefab's local layout under the Canvas, and the next line
            // then overwrites the world position with the start point.
            item.transform.SetParent(buttonTopComponent.transform, false);
            item.transform.position = startingPoint;

            return item.GetComponent<FlyToAnimationObject>();
        }
    }

}
