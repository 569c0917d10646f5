/*
 * Wraps an injected IAssetsRepository and forwards its generic lookups, adding billiards helpers
 * on top. These cover cue sprites under DynamicTextures/Cues with a default fallback, a per-user
 * avatar cache filled by download, coroutine-based image and text downloads, and icon lookup per
 * collectible type. It also holds name-keyed dictionaries of audio clips, native audio ids and
 * shop sprites, which AssetsHolderPreloaderTask fills during loading. Initializer runs after
 * injection and loads the default cue sprite.
 */
using Assets.Scripts.ActionPool.Collectible;
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services.Assets;
using Assets.Scripts.Common.Helpers;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.Modules.Preloader
{
    public class BilliardsAssetManager : IAssetsRepository
    {
        /// <summary>
        /// Clip name to the id returned by AndroidNativeAudio.load, filled alongside
        /// audioClipsDictionary.
        /// </summary>
        private Dictionary<string, int> androidAudioClipsDictionary = new Dictionary<string, int>();
        private Dictionary<string, AudioClip> audioClipsDictionary = new Dictionary<string, AudioClip>();
        private Dictionary<string, Sprite> shopSpriteDictionary = new Dictionary<string, Sprite>();

        [Inject]
        [UsedImplicitly]
        public AvatarCacheModel AvatarCacheModel { get; set; }

        [Inject]
        [UsedImplicitly]
        public IAssetsRepository AssetsManager { get; set; }

        [Inject]
        [UsedImplicitly]
        public ICoroutineRunner CoroutineRunner { get; set; }

        public Dictionary<string, int> AndroidAudioClipsDictionary
        {
            get { return androidAudioClipsDictionary; }
        }

        public Dictionary<string, AudioClip> AudioClipsDictionary
        {
            get { return audioClipsDictionary; }
        }

        public Dictionary<string, Sprite> ShopSpriteDictionary
        {
            get { return shopSpriteDictionary; }
            // The dictionary is replaced only while it is still empty; once any sprite is in it,
            // assignments are silently ignored. Callers can add through the getter instead, as the
            // preloader task does.
            set
            {
                if (shopSpriteDictionary.Count == 0)
                    shopSpriteDictionary = value;
            }
        }

        public Sprite DefalutCueSprite { get; internal set; }

        public string GraphiscServiceURL { get; internal set; }

        [PostConstruct]
        [UsedImplicitly]
        public void Initializer()
        {
            // Fallback sprite handed out when an async cue load fails.
            DefalutCueSprite = AssetsManager.GetByName<Sprite>("DynamicTextures/Cues/CUE_0");
            GraphiscServiceURL = string.Empty;
        }

        public bool ContainsCueAsset(string cueId)
        {
            var cueName = string.Format("DynamicTextures/Cues/{0}", cueId);

            return AssetsManager.AssetExists(cueName);
        }

        public void GetCueSpriteForCueIdAsync(string cueId, Action<UnityEngine.Object> OnSpriteLoaded)
        {
            var cueName = string.Format("DynamicTextures/Cues/{0}", cueId);

            // On failure the caller gets DefalutCueSprite, so a single callback handles both
            // outcomes.
            AssetsManager.GetByNameAsync<Sprite>(
                cueName,
                x => OnSpriteLoaded(x),
                () => OnSpriteLoaded(DefalutCueSprite)
            );
        }

        /// <summary>
        /// Set from the AssetsHolder prefab during preloading; cached in place of any avatar whose
        /// download fails.
        /// </summary>
        public Texture2D DefalutAvatar { get; internal set; }

        /// <summary>
        /// Coroutine: when the user is not cached, it waits for a download that caches either the
        /// texture or DefalutAvatar, then passes whatever the cache holds to the callback.
        /// </summary>
        public IEnumerator GetAvatar(int userId, string imgUrl, UnityAction<Texture2D> avatarTextureCallback)
        {
            if (!AvatarCacheModel.HasAvatar(userId))
            {
                yield return CoroutineRunner.StartCoroutine(FillAvatarCache(userId, imgUrl));
            }

            var texture = AvatarCacheModel.GetAvatar(userId);
            avatarTextureCallback(texture);
        }

        public void DownloadImage(string imgUrl, UnityAction<Texture2D> textureCallback)
        {
            CoroutineRunner.StartCoroutine(StartDownloadImage(imgUrl, textureCallback));
        }

        private IEnumerator StartDownloadImage(string imgUrl, UnityAction<Texture2D> textureCallback)
        {
            // Yielding the WWW suspends the coroutine until the request finishes.
            var url = new WWW(imgUrl);
            yield return url;

            // A texture is passed only when there is no error and IsStaticImage returns true;
            // otherwise the callback receives null, so callers must handle null.
            if (string.IsNullOrEmpty(url.error) && url.IsStaticImage())
            {
                textureCallback(url.texture);
            }
            else
            {
                textureCallback(null);
            }
        }

        private IEnumerator FillAvatarCache(int userId, string imgUrl)
        {
            // Returns the download coroutine itself so GetAvatar can yield it; a null result
            // caches DefalutAvatar, so that user is not downloaded again.
            return StartDownloadImage(imgUrl, texture =>
            {
                AvatarCacheModel.Add(userId, texture == null ? DefalutAvatar : texture);
            });
        }

        private bool CheckIfTextureIsRedQuestionmark(Texture2D texture)
        {
            // Matches on size alone; any 8x8 texture returns true.
            return texture.width == 8 && texture.height == 8; 
        }

        public void DownloadText(string url, UnityAction<string> callback)
        {
            CoroutineRunner.StartCoroutine(StartDownloadText(url, callback));
        }

        private IEnumerator StartDownloadText(string urlText, UnityAction<string> callback)
        {
            var url = new WWW(urlText);
            yield return url;

            // On error the callback receives null instead of text.
            if (string.IsNullOrEmpty(url.error))
            {
                callback(url.text);
            }
            else
            {
                callback(null);
            }
        }

        public bool AssetExists(string name)
        {
            return AssetsManager.AssetExists(name);
        }

        public T GetByName<T>(string name) where T : UnityEngine.Object
        {
            return AssetsManager.GetByName<T>(name);
        }

        public T GetByName<T>(string name, string bundleName) where T : UnityEngine.Object
        {
            return AssetsManager.GetByName<T>(name, bundleName);
        }

        public void GetByNameAsync<T>(string name, Action<T> successCallback, Action failureCallback)
                where T : UnityEngine.Object
        {
            AssetsManager.GetByNameAsync(name, successCallback, failureCallback);
        }

        public Sprite GetCollectibleIcon(CollectibleType type, string id)
        {
            switch (type)
            {
                case CollectibleType.AVATAR_FRAME:
                {
                    return GetByName<Sprite>(id);
                }

                case CollectibleType.BALL_MATERIAL:
                {
                    // Ball materials are looked up as an asset named Icon inside the bundle named
                    // by id; other listed types use id as the asset name, and unlisted types get
                    // null.
                    return GetByName<Sprite>("Icon", id);
                }

                case CollectibleType.CUE:
                {
                    return GetByName<Sprite>(id);
                }

                case CollectibleType.AVATAR_VIEW:
                {
                    return GetByName<Sprite>(id);
                }

                default:
                {
                    return null;
                }
            }
        }
    }
}
