/*
 * Spawns collectible item views from a per-prefab pool under this object, some at once and the
 * rest as the list is scrolled, and clears them again. ChangeItems clears the previous items and
 * starts the SpawnItems coroutine; RemoveAllObjects stops that coroutine, returns direct children
 * to the current pool and destroys what is left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.ActionPool.ChooseCollectible.Animations;
using Assets.Scripts.ActionPool.ChooseCollectible.Items;
using Assets.Scripts.ActionPool.Collectible;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using strange.extensions.injector.api;
namespace Assets.Scripts.ActionPool.ChooseCollectible.Generators
{
    public class ChooseCollectibleItemGenerator: StrangeBehaviour, IPoolableBehaviour
    {
        private Pool currentPool;
        /// <summary>
        /// Last vertical scroll position, written by ChooseCollectibleChangeItems.OnScroll and
        /// reset to 0 when a spawn starts.
        /// </summary>
        public float currentScrollY;
        
        [Inject]
        public PoolGlobal PoolGlobal { set; get; }
        
        [Inject]
        public IInjector Injector { get; set; }
        
        [Inject]
        public ConfigModel ConfigModel { get; set; }
        
        private ChangeAnimationChooseCollectible Animation = new ChangeAnimationChooseCollectible();
        
        // --------------------------------------------------------------------

        public void ChangeItems(
            List<CollectibleItemConfigModel> items, 
            GameObject ItemPrefab, 
            Action<GameObject> AfterCreate = null
        )
        {
            RemoveAllObjects();
            StartCoroutine(SpawnItems(items, ItemPrefab, AfterCreate));
        }

        
        private IEnumerator SpawnItems(
            List<CollectibleItemConfigModel> items, 
            GameObject ItemPrefab, 
            Action<GameObject> AfterCreate = null)
        {
            currentPool = PoolGlobal.GetPool(ItemPrefab);
            currentScrollY = 0;
            int spawnedItems = 0;
            foreach (CollectibleItemConfigModel item in items)
            {
                GameObject obj = currentPool.GetPooledObject(x =>
                {
                    GameObjectHelper.Reinject(x, Injector);
                });
                obj.transform.SetParent(transform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                // The model is set before AfterCreate runs, so callbacks see the item they belong
                // to.
                obj.GetComponent<CollectibleItemModelController>().Model.Value = item;
                if (AfterCreate != null)
                {
                    AfterCreate(obj);
                }

                spawnedItems++;
                // StartCoroutine runs this loop up to its first yield at once, so the first seven
                // items appear during the ChangeItems call; each later item is added only after a
                // yield that ends once currentScrollY is below 0.2, which already holds while it
                // is still 0.
                if (spawnedItems > 6)
                {
                    yield return new WaitUntil( ()=>currentScrollY < 0.2f);
                }
                
            }
            
            yield return null;
        }
        
        //--------------------------------------------------------------------
        
        private void ReturnPooledObjects()
        {
            if (currentPool != null)
            {
                // GetComponentsInChildren also returns this object's own transform and deeper
                // ones, so only direct children are handed back; inactive children are not in the
                // list.
                foreach (Transform child in GetComponentsInChildren<Transform>())
                {
                    if (child.parent == transform)
                    {
                        currentPool.ReturnPooledObject(child.gameObject);
                    }
                }
            }
        }
        
        //--------------------------------------------------------------------
        public void RemoveAllObjects()
        {
            StopAllCoroutines();
            ReturnPooledObjects();
            currentPool = null;
            // With no current pool nothing is returned above, and every child is destroyed here.
            foreach (Transform child in transform)
            {
                Destroy(child.gameObject);
            }
        }

        // -----------------  POOL BEHAVIOUR  ------------------------------------------------------

        public void StartAfterPool()
        {
        }

        public void OnReturnToPool()
        {
            RemoveAllObjects();
        }

        /// <summary>
        /// Drops the pool reference without returning any objects, so the next RemoveAllObjects
        /// destroys the remaining children instead of pooling them.
        /// </summary>
        public void ResetCurrentPool()
        {
            currentPool = null;
        }
    }
}
