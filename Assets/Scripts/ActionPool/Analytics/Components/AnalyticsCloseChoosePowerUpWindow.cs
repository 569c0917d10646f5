/*
 * After the power-up choice window's out animation ends, reads the first three active power-up
 * slots and reports their values as strings through SendPowerCloseEvent.
 */
using Assets.Scripts.ActionPool.PowerUp.Model;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.ActionPool.Analytics.Components
{
    public class AnalyticsCloseChoosePowerUpWindow : StrangeBehaviour, IAfterWindowAnimationOut
    {
        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public ActivePowerupsModel PowerupSlotsModel { get; set; }
        
        public void AfterAnimationOut()
        {
            // Slots must hold at least three entries, or indexing past the end throws before any
            // event is sent.
            string powerup1 = PowerupSlotsModel.Slots[0].Value.ToString();
            string powerup2 = PowerupSlotsModel.Slots[1].Value.ToString();
            string powerup3 = PowerupSlotsModel.Slots[2].Value.ToString();
            AnalyticsEvents.SendPowerCloseEvent(powerup1, powerup2, 
                powerup3);
        }
    }
}
