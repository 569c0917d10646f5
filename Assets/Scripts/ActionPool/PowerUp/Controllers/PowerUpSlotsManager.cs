/*
 * Runs one category's group of slots. Init collects the child slot controllers and subscribes to
 * their clicks. A click stores the chosen type in the shared ActivePowerupsModel at this manager's
 * CategoryId, tells the player service about the change, and refreshes the highlights. Init must
 * run before UpdateView, because SlotControllers stays null until then.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.ActionPool.PowerUp.Model;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.Modules.Table.PowerUp;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.ActionPool.PowerUp.Controllers
{
    public class PowerUpSlotsManager : StrangeBehaviour
    {
        [Inject]
        public ActivePowerupsModel PowerupSlotsModel { get; set; }

        [Inject]
        public IPlayerService PlayerService { get; set; }

        private List<PowerUpSlotController> SlotControllers;

        /// <summary>
        /// Index into ActivePowerupsModel.Slots, which holds three entries, so valid values are 0
        /// to 2.
        /// </summary>
        [SerializeField]
        private int CategoryId;

        public void Init()
        {
            SlotControllers = GetComponentsInChildren<PowerUpSlotController>().ToList();
            foreach (var slot in SlotControllers)
            {
                slot.OnClickAction += OnClick;
            }

        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Guards against Init never having run, in which case there are no handlers to remove.
            if (SlotControllers != null)
            {
                foreach (var slot in SlotControllers)
                {
                    slot.OnClickAction -= OnClick;
                }
            }
        }


        private void OnClick(PowerUpType type)
        {
            PowerupSlotsModel.Slots[CategoryId].Value = type;
            PlayerService.SendChangePowerUps();
            UpdateView();
        }

        public void UpdateView()
        {
            
            foreach (var slot in SlotControllers)
            {
                // Highlights the slot or slots whose type equals the stored selection and dims the
                // rest. For example, with AIM_HELPER stored, only the AIM_HELPER slot lights up.
                if (slot.PowerUpModel.Value.Id == PowerupSlotsModel.Slots[CategoryId].Value)
                {
                    slot.UpdateView(true);
                }
                else
                {
                    slot.UpdateView(false);
                }
            }
        }
    }
}
