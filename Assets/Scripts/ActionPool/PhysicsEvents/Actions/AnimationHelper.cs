/*
 * Worker that steps through a list of animation clip names, playing one per DoWork call on a
 * legacy Animation component. Flags choose whether a clip interrupts the current one or is queued
 * after it, and whether the default clip found at Start is queued afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.ActionPool.PhysicsEvents.Actions
{
    class AnimationHelper : AbstractWorker
    {
        [SerializeField]
        private Animation Animator;

        [SerializeField]
        private List<string> Animations;

        [SerializeField]
        private bool immediate;

        [SerializeField]
        private bool immediateFirst;

        [SerializeField]
        private bool revertToDefault;

        [SerializeField]
        private bool loop;

        /// <summary>
        /// Index into Animations of the entry played next. Without loop it runs past the end and
        /// later calls do nothing.
        /// </summary>
        private int nextToPlay = 0;

        /// <summary>
        /// Captured in Start so that revertToDefault can queue it again once other clips have
        /// played.
        /// </summary>
        private AnimationClip defaultClip;

        protected override void Start()
        {
            base.Start();
            defaultClip = Animator.clip;
        }

        public override void DoWork()
        {
            if (nextToPlay < Animations.Count)
            {
                var animationName = Animations[nextToPlay];
                if (Animator.GetClip(animationName) != null)
                {
                    // Play without a queue mode stops what is running. immediate applies this to
                    // every entry, immediateFirst only to entry 0, and everything else is queued.
                    if (immediate)
                    {
                        Animator.Play(animationName);
                    }
                    else if (immediateFirst && nextToPlay == 0)
                    {
                        Animator.Play(animationName);
                    }
                    else
                    {
                        Animator.Play(animationName, AnimationPlayMode.Queue);
                    }

                    if (revertToDefault)
                    {
                        Animator.Play(defaultClip.name, AnimationPlayMode.Queue);
                    }
                }

                // The index also advances when a name has no clip, so a missing clip is skipped.
                // With loop and 3 names, calls go 0, 1, 2, 0.
                nextToPlay++;
                if (loop)
                {
                    nextToPlay = nextToPlay % Animations.Count;
                }
            }
        }
    }
}
