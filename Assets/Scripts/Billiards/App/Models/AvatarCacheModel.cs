/*
 * In-memory cache of avatar textures keyed by user id; entries are added or replaced but never
 * removed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    public class AvatarCacheModel
    {
        private Dictionary<int, Texture2D> textureCache = new Dictionary<int, Texture2D>();

        public AvatarCacheModel()
        {
        }

        public bool HasAvatar(int userId)
        {
            return textureCache.ContainsKey(userId);
        }

        public void Add(int userId, Texture2D texture)
        {
            // Indexer assignment replaces an existing texture for the same id instead of throwing.
            textureCache[userId] = texture;
        }

        /// <summary>
        /// Returns null when the id is not cached, because TryGetValue sets the out value to its
        /// default.
        /// </summary>
        public Texture2D GetAvatar(int userId)
        {
            Texture2D textureResult;
            textureCache.TryGetValue(userId, out textureResult);
            return textureResult;
        }
    }
}
