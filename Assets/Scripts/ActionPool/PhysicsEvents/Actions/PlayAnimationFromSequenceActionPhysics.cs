/*
 * On each event from the IFacade, queues the next clip name from Animations, so successive events
 * play the clips in order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.ActionPool.PhysicsEvents.Facades;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.PhysicsEvents.Actions
{
    [RequireComponent(typeof(IFacade))]
    internal class PlayAnimationFromSequenceActionPhysics : StrangeBehaviour
    {
        [SerializeField]
        private Animation Animator;

        [SerializeField]
        private List<string> Animations;

        [SerializeField]
        private bool loop;

        /// <summary>
        /// Without loop this runs past the end, and later events do nothing.
        /// </summary>
        private int nextToPlay = 0;

        private IFacade Facade;

        protected override void Start()
        {
            base.Start();
            Facade = GetComponent<IFacade>();
            Facade.OnEventAction += AnimateOnCollision;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Facade.OnEventAction -= AnimateOnCollision;
        }

        private void AnimateOnCollision()
        {
            if(nextToPlay<Animations.Count)
            {
                var animationName = Animations[nextToPlay];
                // A name with no clip is skipped but still uses up its turn. With loop and 2
                // names, events go 0, 1, 0, 1.
                if(Animator.GetClip(animationName) != null) Animator.Play(animationName, AnimationPlayMode.Queue);
                nextToPlay++;
                if (loop) nextToPlay = nextToPlay % Animations.Count;
            }
        }
    }
}
