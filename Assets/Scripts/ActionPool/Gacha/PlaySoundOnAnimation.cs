/*
 * Plays a given AudioClip on the AudioSource of the same object; the source is looked up in Start,
 * so PlaySound needs Start to have run first.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.Gacha
{
    public class PlaySoundOnAnimation : StrangeBehaviour 
    {
        private AudioSource audioSource;

        protected override void Start()
        {
            base.Start();
            audioSource = GetComponent<AudioSource>();
        }

        public void PlaySound(AudioClip clip)
        {
            audioSource.clip = clip;
            audioSource.Play();
        }

    }
}
