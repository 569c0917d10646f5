/*
 * Shows the View marker on an item while the shared active-id value equals the item's id, and for
 * cues also turns the icon's mesh effect off while selected. Init subscribes to that value's
 * ValueChanged event and checks at once; OnReturnToPool and OnDestroy unsubscribe.
 */
using Assets.Scripts.ActionPool.Collectible;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.ChooseCollectible.Items
{
    public class ChooseCollectibleActiveController: MonoBehaviour, IPoolableBehaviour
    {
        [SerializeField] private CollectibleItemModelController ModelController;
        [SerializeField] private GameObject View;

        private NotifiableValue<string> ActiveValue;

        public void Init(NotifiableValue<string> activeValue)
        {
            ActiveValue = activeValue;
            ActiveValue.ValueChanged += CheckActive;
            // Checking right away sets the marker for the current value instead of waiting for the
            // next change. Each call to Init adds one more handler.
            CheckActive();
        }

        public void StartAfterPool()
        {
        }

        public void OnReturnToPool()
        {
            if (ActiveValue != null)
            {
                ActiveValue.ValueChanged -= CheckActive;
            }
        }
        
        //--------------------------------------------------------

        private void CheckActive()
        {
            bool isSelected = ActiveValue.Value == ModelController.Model.Value.id;
            View.SetActive(isSelected);
            if (ModelController.Model.Value.Type == CollectibleType.CUE)
            {
                CollectibleItemIconController icon = transform.GetComponentInChildren<CollectibleItemIconController>();
                var effect = icon.GetComponent<BaseMeshEffect>();
                if (effect)
                {
                    effect.enabled = !isSelected;
                }
            }
        }

        /// <summary>
        /// Unsubscribing on destroy stops the shared value from calling CheckActive on a destroyed
        /// object.
        /// </summary>
        private void OnDestroy()
        {
            OnReturnToPool();
        }
    }
}
