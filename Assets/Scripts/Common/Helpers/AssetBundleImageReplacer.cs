/*
 * At Start, looks up a sprite called assetName in the asset manager and assigns it to any Image,
 * RawImage or SpriteRenderer on this object. A missing asset is only logged.
 */
using Assets.Scripts.Billiards.Modules.Preloader;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Common.Helpers
{
    public class AssetBundleImageReplacer : StrangeBehaviour
    {
        [SerializeField]
        private string assetName;

        [Inject]
        public BilliardsAssetManager BilliardsAssetManager { get; set; }

        protected override void Start()
        {
            base.Start();
            var asset = BilliardsAssetManager.GetByName<Sprite>(assetName);
            if (asset == null)
            {
                Debug.Log("Missing Asset: " + assetName + " for: " + gameObject.name);
            }

            var image = GetComponent<Image>();
            if (image)
            {
                // Assigned even when asset is null, which clears the image's sprite.
                image.sprite = asset;
            }

            var rawImage = GetComponent<RawImage>();
            // Only this branch checks for null, because it reads asset.texture.
            if (rawImage && asset != null)
            {
                rawImage.texture = asset.texture;
            }

            var spriteRenderer = GetComponent<SpriteRenderer>();
            if (spriteRenderer)
            {
                spriteRenderer.sprite = asset;
            }
        }
    }
}
