/*
 * Creates one currency entry in the shop grid for each CurrencyItem set in the inspector. Each
 * entry is instantiated with its sub-prefabs and the Injector, placed under this object at unit
 * scale and zero position, and initialised from its CurrencyItem.
 */
using System.Collections.Generic;
using Assets.Scripts.ActionPool.ChooseCollectible.Items;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using strange.extensions.injector.api;

namespace Assets.Scripts.ActionPool.ChooseCollectible.Generators
{
    /// <summary>
    /// Inspector-editable settings for one currency entry, passed as they are to
    /// ChooseCollectibleCurrencyController.Init.
    /// </summary>
    [System.Serializable]
    public class CurrencyItem
    {
        public Sprite Icon;
        public string Cost;
        public bool Interactable;
        public bool ShowCostIcon;
        public bool IsPayment;
        public string ItemId;
    }
    
    public class ChooseCollectibleCurrencyItemGenerator: StrangeBehaviour
    {
        [SerializeField]
        private GameObject CurrencyPrefab;
        
        [SerializeField]
        private List<CurrencyItem> Items;
        
        [Inject]
        public IInjector Injector { get; set; }
        
        //---------------------------------------------------------------------
        
        public void ChangeItems()
        {
            // Nothing is removed here, so each call adds a full new set of entries next to any
            // already under this object.
            foreach (CurrencyItem item in Items)
            {
                GameObject obj = GameObjectHelper.InstantiateWithSubPrefabs(CurrencyPrefab, Injector);
                obj.transform.SetParent(transform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                obj.GetComponent<ChooseCollectibleCurrencyController>().Init(item);
            }
        }
    }
}
