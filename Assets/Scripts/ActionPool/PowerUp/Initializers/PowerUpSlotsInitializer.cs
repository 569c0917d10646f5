/*
 * Fills the power-up slots from configuration on Start. The config entries are split into
 * categories 0, 1 and 2, and each list goes to the slot controllers under the matching manager.
 * Managers are initialised first, so their slot lists exist when UpdateView runs at the end to
 * highlight the current selection.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.ActionPool.PowerUp.Controllers;
using Assets.Scripts.Billiards.Modules.Table.PowerUp;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.ActionPool.PowerUp.Initializers
{
    public class PowerUpSlotsInitializer : StrangeBehaviour
    {
        [Inject]
        public PowerUpsConfigModel PowerUpsConfigModel { get; set; }

        [SerializeField]
        private List<PowerUpSlotsManager> Slots;

        protected override void Start()
        {
            base.Start();

            var FirstCategory = PowerUpsConfigModel.PowerUpsConfig.Values.Where(x => x.Category == 0).ToList();
            var SecondCategory = PowerUpsConfigModel.PowerUpsConfig.Values.Where(x => x.Category == 1).ToList();
            var ThirdCategory = PowerUpsConfigModel.PowerUpsConfig.Values.Where(x => x.Category == 2).ToList();

            // Slots must hold at least three managers. Index 0 takes category 0, index 1 category
            // 1, and index 2 category 2.
            var one = Slots[0].GetComponentsInChildren<PowerUpSlotController>().ToList();
            var two = Slots[1].GetComponentsInChildren<PowerUpSlotController>().ToList();
            var three = Slots[2].GetComponentsInChildren<PowerUpSlotController>().ToList();

            for (int u = 0; u < Slots.Count; u++)
            {
                // Init collects each manager's controllers, and UpdateView below depends on them.
                Slots[u].Init();
            }

            InitalizeSlot(one, FirstCategory);
            InitalizeSlot(two, SecondCategory);
            InitalizeSlot(three, ThirdCategory);

            for (int u = 0; u < Slots.Count; u++)
            {
                Slots[u].UpdateView();
            }

        }

        private void InitalizeSlot(List<PowerUpSlotController> slot, List<PowerUpModel> category)
        {
            // The category must not have more entries than there are controllers, or slot[i]
            // throws. For example, with 3 entries and 4 slots, slots 0 to 2 are filled and slot 3
            // keeps its old model. Each assignment redraws that slot's icon through its change
            // event.
            for (int i = 0; i < category.Count; i++)
            {
                slot[i].PowerUpModel.Value = category[i];
            }
        } 
    }
}
