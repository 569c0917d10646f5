/*
 * Shows the View badge while the player owns at least one item of this object's CollectibleType
 * that UsedCollectibles has not yet recorded as seen. On leaving the pool it subscribes to both
 * new-seen-item and inventory changes and refreshes immediately. It unsubscribes on return, so
 * pooled copies stop reacting.
 */
using System.Collections.Generic;
using Assets.Scripts.ActionPool.Collectible;
using Assets.Scripts.ActionPool.Collectible.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;
using Generated.Code;
using UnityEngine;

namespace Assets.Scripts.ActionPool.ChooseCollectible.Tabs
{
    public class CollectibleTabNewIconController : StrangeBehaviour, IPoolableBehaviour
    {
        [SerializeField]
        private GameObject View;

        [SerializeField]
        private CollectibleType Type;

        [Inject]
        public UsedCollectibles UsedCollectibles { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        public void StartAfterPool()
        {
            UsedCollectibles.OnAddNewItem += UpdateView;
            PlayerGamestateModel.PlayerInventoryModel.TableItems.ValueChanged += UpdateView;
            UpdateView();
        }

        public void OnReturnToPool()
        {
            UsedCollectibles.OnAddNewItem -= UpdateView;
            PlayerGamestateModel.PlayerInventoryModel.TableItems.ValueChanged -= UpdateView;
        }

        public bool ShowNewIcon()
        {
            // Filters the owned items down to those whose id is not in the seen list; with no
            // owned items the result is empty and the badge hides.
            var isNotUsed = UsedCollectibles.IsNotUsed((List<CollectibleItemConfigModel>) PlayerGamestateModel.PlayerInventoryModel.TableItems);
            foreach (var item in isNotUsed)
            {
                if (item.Type == Type)
                {
                    return true;
                }
            }

            return false;
        }

        private void UpdateView()
        {
            View.SetActive(ShowNewIcon());
        }
    }
}
