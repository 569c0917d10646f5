/*
 * Shows the image of the power-up currently held in one category slot. It subscribes to that
 * slot's value changes on Start and redraws its base image on each change. CategoryId must be
 * assigned before Start runs, and PowerUpSlotViewInitializer does this.
 */
using Assets.Scripts.ActionPool.PowerUp;
using Assets.Scripts.ActionPool.PowerUp.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public class NewPowerUpView : StrangeBehaviour, IPowerUpCategory
    {
        [Inject] public ActivePowerupsModel PowerupSlotsModel { get; set; }
        [Inject] public DynamicSprite DynamicSprite { get; set; }

        [SerializeField] private Image baseImage;

        public int CategoryId { get; set; }

        protected override void Start()
        {
            base.Start();
            // This subscribes to changes of the slot and then draws once, so the image is correct
            // even if the value never changes.
            PowerupSlotsModel.Slots[CategoryId].ValueChanged += UpdateView;
            UpdateView();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // This unsubscribes from the same slot, which relies on CategoryId being unchanged
            // since Start.
            PowerupSlotsModel.Slots[CategoryId].ValueChanged -= UpdateView;
        }

        private void UpdateView()
        {
            baseImage.sprite = DynamicSprite.GetSprityBy(PowerupSlotsModel.Slots[CategoryId].Value.GetPowerUpImage());
        }
    }
}
