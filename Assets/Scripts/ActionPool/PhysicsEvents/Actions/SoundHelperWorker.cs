/*
 * Worker that plays the next sound name from SoundNames on each DoWork call, wrapping back to the
 * first name by default.
 */
using Assets.Scripts.Billiards.App;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.ActionPool.PhysicsEvents.Actions
{
    public class SoundHelperWorker : AbstractWorker
    {
        [SerializeField]
        private List<string> SoundNames;

        int nextToPlay = 0;

        [SerializeField]
        bool loop = true;

        [Inject]
        public SoundSystem SoundSystem { get; set; }

        public override void DoWork()
        {
            if (SoundNames.Count > 0 && nextToPlay < SoundNames.Count)
            {
                var toPlay = SoundNames[nextToPlay];
                // An empty entry plays nothing but still takes a turn, so silent steps can be put
                // in the sequence.
                if (toPlay != string.Empty)
                {
                    SoundSystem.PlaySound(toPlay, 1f, 0f, 0f);
                }

                nextToPlay++;
                if (loop)
                {
                    // With loop off the index runs past the end, and once the list is used up
                    // nothing more plays.
                    nextToPlay %= SoundNames.Count;
                }
            }
        }
    }
}
