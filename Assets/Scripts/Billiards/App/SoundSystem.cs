/*
 * Plays named sound effects through reusable AudioSource players, keeping one queue of idle
 * players per sound name. PlaySound checks the sound setting and a 50 ms per-name throttle. It
 * then takes an idle player from that name's queue or creates one under this object, and sets its
 * volume and pan before playing it. A DOTween delayed call disables the player and queues it again
 * once the clip has ended. The ball event methods derive pan from the ball's X and volume from the
 * collision impulse or cue force.
 */
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Settings;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.App
{
    /// <summary>
    /// Thin wrapper exposing only the AudioSource members the pool uses; the private constructor
    /// means instances come only from Create.
    /// </summary>
    public class GDAudioSource
    {
        GDAudioSource (AudioSource audioSource)
        {
            this.audioSource = audioSource;
        }

        AudioSource audioSource { get; set; }

        public float length
        {
            get{ return audioSource.clip.length; }
        }

        /// <summary>
        /// Builds one player: a new GameObject parented to parentTransform, with an AudioSource
        /// that bypasses effects, reverb zones and listener effects, and whose clip is looked up in
        /// the asset manager by soundName.
        /// </summary>
        public static GDAudioSource Create(string soundName, BilliardsAssetManager assetManager, Transform parentTransform)
        {
            var gameObject = new GameObject();
            gameObject.transform.parent = parentTransform;

            var audioSource = gameObject.AddComponent<UnityEngine.AudioSource>();
            audioSource.bypassEffects = true;
            audioSource.bypassReverbZones = true;
            audioSource.bypassListenerEffects = true;
            audioSource.clip = assetManager.AudioClipsDictionary[soundName];

            return new GDAudioSource(audioSource);
        }

        public bool enabled
        {
            get { return audioSource.enabled; }
            set { audioSource.enabled = value; }
        }

        public float panStereo
        {
            get { return audioSource.panStereo; }
            set { audioSource.panStereo = value; }
        }

        public float volume
        {
            get { return audioSource.volume; }
            set { audioSource.volume = value; }
        }

        public void Play()
        {
            audioSource.Play();
        }

        public void Stop()
        {
            audioSource.Stop();
        }
    }

    public class SoundSystem : StrangeBehaviour, IBindable
    {
        [Inject]
        public SettingsModel SettingsModel { get; set; }

        [Inject]
        public BilliardsAssetManager AssetManager { get; set; }

		/// <summary>
		/// Idle players per sound name; a player leaves its queue while playing and is enqueued
		/// again after its clip ends.
		/// </summary>
		Dictionary<string, Queue<GDAudioSource>> audioSourcePool = new Dictionary<string, Queue<GDAudioSource>>();
        Dictionary<string, DateTime> playbackFilter = new Dictionary<string, DateTime>();
        /// <summary>
        /// Player of the current ticking sound, kept so StopLowTimeSound can stop it; null when
        /// none was started.
        /// </summary>
        GDAudioSource lowTimeAudioSource = null;

        public void Init()
        {
            
        }

		public void PlayHitBallSound(BallModel ball)
		{
		    // Pan is the ball's X divided by 1.5, so X = 0.75 gives 0.5; the collision impulse is
		    // passed straight through as volume.
		    float panStereo = (float)ball.X / 1.5f;
		    PlaySound("ball_hits_ball", (float)ball.CollisionImpulse, panStereo); 
		}

        public void PlayHitBandSound(BallModel ball)
		{
            float panStereo = (float)ball.X / 1.5f;
            PlaySound("ball_hits_ramp", (float)ball.CollisionImpulse, panStereo);
		}

        public void PlayStrikeCueSound(BallModel ball, float force)
		{
		    // Cue force is tripled to get the volume, e.g. 0.2 becomes 0.6.
		    force *= 3.0f;
            float panStereo = (float)ball.X / 1.5f;

            PlaySound("cue_hits_ball", force, panStereo);
		}

        public void PlayBallSunkSound(BallModel ball)
		{
		    // Volume is three times the impulse, kept within 0.1 to 1: impulse 0.2 gives 0.6, 0.02
		    // gives 0.1, and 0.5 gives 1.
		    var volume = (float)Math.Max(0.1f, Math.Min(1.0f, ball.CollisionImpulse * 3.0f));
            var panStereo = (float)ball.X / 1.5f;
		    PlaySound("ball_sunk", volume, panStereo);
		}

        public void PlayLowTimeSound()
        {
            // PlaySound returns null when sound is off or throttled, so this field may remain
            // null.
            lowTimeAudioSource = PlaySound("time_ticking", 1, 0);
        }

        public void StopLowTimeSound()
        {
            if (lowTimeAudioSource != null)
            {
                lowTimeAudioSource.Stop();
                lowTimeAudioSource = null;
            }
        }

        /// <summary>
        /// Returns the player used, or null when sound is disabled in settings or the same name was
        /// accepted less than 50 ms ago.
        /// </summary>
        public GDAudioSource PlaySound(string soundName, float volume = 1, float pan = 0, float delay = 0)
        {
            GDAudioSource audioSource = null;
            
            if (!SettingsModel.SoundEnabled.Value)
                return audioSource;

            if (!CanPlaySound(soundName))
                return audioSource;

            if (!audioSourcePool.ContainsKey(soundName))
            {
                audioSourcePool[soundName] = new Queue<GDAudioSource>();
            }

            if (audioSourcePool[soundName].Count > 0)
            {
                audioSource = audioSourcePool[soundName].Dequeue();
            }
            else
            {
                audioSource = CreateClipPlayer(soundName);
            }
                
            audioSource.enabled = true;
            audioSource.volume = volume;
            audioSource.panStereo = pan;

            audioSource.Play();
            // Clip length plus 0.1 s after playing, the player is disabled and queued again, so a
            // repeat before then takes another player, creating one if the queue is empty.
            DOVirtual.DelayedCall(audioSource.length + 0.1f, () =>
            {
                audioSource.enabled = false;
                audioSourcePool[soundName].Enqueue(audioSource);
            });

            return audioSource;
        }

        /// <summary>
        /// Prefills count players for soundName; Dictionary.Add throws if that name already has a
        /// queue.
        /// </summary>
        void CacheSoundClips(string soundName, int count = 1)
        {
			audioSourcePool.Add(soundName, new Queue<GDAudioSource>());

            for (int i = 0; i < count; i++)
            {
                audioSourcePool[soundName].Enqueue(CreateClipPlayer(soundName));
            }
        }

        GDAudioSource CreateClipPlayer(string soundName)
        {
            return GDAudioSource.Create(soundName, AssetManager, transform);
        }

        bool CanPlaySound(string soundName)
        {
            if (playbackFilter.ContainsKey(soundName))
            {
                // Only accepted plays update the timestamp, so of requests at 0, 30 and 60 ms the
                // 30 ms one is dropped and the 60 ms one plays.
                if ((DateTime.Now - playbackFilter[soundName]).TotalMilliseconds < 50)
                    return false;
            }

            playbackFilter[soundName] = DateTime.Now;

            return true;
        }
    }
}
