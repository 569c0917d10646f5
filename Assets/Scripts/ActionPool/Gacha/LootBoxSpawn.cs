/*
 * Builds the reward row for an opened loot box: SpawnItems clones a given prefab once per entry in
 * ItemsToSpawn, puts each clone under holder, and picks its icon and quantity label from the
 * entry's type string. Collectible types take their icon from the injected BilliardsAssetManager
 * and hide the quantity text; coin and gift-point entries use the serialized sprites and show the
 * quantity. GetSpawnedItemFromTheBox then reads back the first clone placed under holder.
 * ItemsToSpawn must be assigned before SpawnItems runs, and earlier clones are not removed first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.ActionPool.Collectible;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.Gacha
{
    public class LootBoxSpawn : StrangeBehaviour
    {
        [SerializeField]
        private GameObject holder;

        [SerializeField]
        private Sprite coinIcon;

        [SerializeField]
        private Sprite giftPointIcon;

        [Inject]
        public BilliardsAssetManager BilliardsAssetManager { get; set; }

        public List<GachaItem> ItemsToSpawn { get; set; }

        /// <summary>
        /// Returns the first child of holder, which after SpawnItems is the clone for the first
        /// entry, or null if nothing has been spawned.
        /// </summary>
        public GameObject GetSpawnedItemFromTheBox()
        {
            if (holder.transform.childCount > 0)
            {
                return holder.transform.GetChild(0).gameObject;
            }
            return null;
        }

        public void SpawnItems(GameObject toSpawn)
        {
            if (ItemsToSpawn.Count > 0)
            {
                var width = 0f;
                var itemGap = 0f;
                var nextXPosition = 0f;
                // Spreads the items evenly around x = 0. For 3 items: width 2.25, gap 1.125,
                // positions -1.125, 0 and 1.125. A single item keeps gap 0 and sits at 0, which
                // also avoids dividing by zero.
                if (ItemsToSpawn.Count > 1)
                {
                    width = ItemsToSpawn.Count * 0.75f;
                    itemGap = width / (ItemsToSpawn.Count - 1);
                    nextXPosition = -width / 2;
                }

                foreach (var itemToSpawn in ItemsToSpawn)
                {
                    var go = Instantiate(toSpawn);
                    var image = go.GetComponentInChildren<Image>();
                    var quantityText = go.GetComponentInChildren<Text>();
                    // An unrecognised type string keeps the prefab's own sprite and leaves its
                    // quantity text unchanged.
                    var newSprite = image.sprite;
                    if (itemToSpawn.type == "balls")
                    {
                        newSprite = BilliardsAssetManager.GetCollectibleIcon(CollectibleType.BALL_MATERIAL, itemToSpawn.id);
                        quantityText.gameObject.SetActive(false);
                    }
                    else if (itemToSpawn.type == "border")
                    {
                        newSprite = BilliardsAssetManager.GetCollectibleIcon(CollectibleType.AVATAR_FRAME, itemToSpawn.id);
                        quantityText.gameObject.SetActive(false);
                    }
                    else if (itemToSpawn.type == "cue")
                    {
                        newSprite = BilliardsAssetManager.GetCollectibleIcon(CollectibleType.CUE, itemToSpawn.id);
                        quantityText.gameObject.SetActive(false);
                    }
                    else if (itemToSpawn.type == "avatar")
                    {
                        newSprite = BilliardsAssetManager.GetCollectibleIcon(CollectibleType.AVATAR_VIEW, itemToSpawn.id);
                        quantityText.gameObject.SetActive(false);
                    }
                    else if (itemToSpawn.type == "COINS")
                    {
                        newSprite = coinIcon;
                        quantityText.text = itemToSpawn.quantity.ToString();
                    }
                    else if (itemToSpawn.type == "GIFT_POINTS")
                    {
                        newSprite = giftPointIcon;
                        quantityText.text = itemToSpawn.quantity.ToString();
                    }
                    image.sprite = newSprite;
                    // Passing false keeps the prefab's local values, so the scale and position set
                    // next are relative to holder.
                    go.transform.SetParent(holder.transform, false);
                    go.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    go.transform.localPosition = new Vector3(nextXPosition, 0f, 0f);
                    nextXPosition += itemGap;
                }

            }
        }

    }
}
