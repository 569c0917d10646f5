/*
 * Looks up serialized sprites by their asset name. The dictionary is filled in Awake, so lookups
 * made before Awake return null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.Common.Helpers
{
    public class TextureRepository : MonoBehaviour
    {
        [SerializeField] private Sprite[] sprites;
        private Dictionary<string, Sprite> byNameSpriteDictionary;

        public TextureRepository()
        {
            // Created in the constructor, so GetTextureByName finds an empty map rather than null
            // before Awake.
            byNameSpriteDictionary = new Dictionary<string, Sprite>();
        }

        protected void Awake()
        {
            if (sprites != null)
            {
                foreach (var sprite in sprites)
                {
                    // When two sprites share a name, the later one in the array wins.
                    byNameSpriteDictionary[sprite.name] = sprite;
                }
            }
        }

        public Sprite GetTextureByName(string name)
        {
            if (byNameSpriteDictionary.ContainsKey(name))
            {
                return byNameSpriteDictionary[name];
            }

            // Unknown names give null, not an exception.
            return null;
        }
    }
}
