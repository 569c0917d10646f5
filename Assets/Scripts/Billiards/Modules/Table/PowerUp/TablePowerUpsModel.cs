/*
 * Keeps the table's power-up state: the flags that controllers watch for the power shot, laser
 * sight and teleport, the bonus power for a power shot, and cooldown models for the local player's
 * three slots. After injection, initialize subscribes to PowerUpUsedSignal and to each of the
 * player's three chosen slot types, and builds one PowerUpSlotModel per slot. A used power-up
 * starts its slot's cooldowns only for the local player, but it raises its flag for whichever
 * player used it. Clear rebuilds the flags and the slots with zeroed cooldowns and leaves the
 * subscriptions as they are.
 */
using Assets.Scripts.ActionPool.PowerUp;
using Assets.Scripts.ActionPool.PowerUp.Model;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models.PlayerModels;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
    public class TablePowerUpsModel
    {
        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public PowerUpUsedSignal PowerUpUsedSignal { get; set; }

        [Inject]
        public PowerUpsConfigModel PowerUpsConfigModel { get; set; }

        [Inject]
        public ActivePowerupsModel ActivePowerupsModel { get; set; }

        public NotifiableValue<bool> LaserSightActive { get; private set; }
        public NotifiableValue<bool> PowerShotActive { get; private set; }
        public NotifiableValue<bool> TeleportActive { get; private set; }


        public uint PowerShotBonusPower { get; private set; }

        public List<NotifiableValue<bool>> QueuedPowerUps { get; private set; }
        
        /// <summary>
        /// The index matches the slot number in ActivePowerupsModel.Slots and the category passed
        /// to GetPowerUpSlot.
        /// </summary>
        private PowerUpSlotModel[] mainPlayerSlots = new PowerUpSlotModel[3];
        
        public TablePowerUpsModel()
        {
            PowerShotActive = new NotifiableValue<bool>(false);
            TeleportActive = new NotifiableValue<bool>(false);
            LaserSightActive = new NotifiableValue<bool>(false);
            QueuedPowerUps = new List<NotifiableValue<bool>>();
        }

        [PostConstruct]
        public void initialize()
        {
            PowerUpUsedSignal.AddListener(onPowerUpUsed);
            
            for (var i = 0; i < 3; i++)
            {
                ActivePowerupsModel.Slots[i].ParametrizedValueChanged += onChanged;
                mainPlayerSlots[i] = new PowerUpSlotModel(i, PowerUpsConfigModel.GetPowerUp(ActivePowerupsModel.Slots[i].Value));
                mainPlayerSlots[i].TableModel = TableModel;
            }
        }

        public void Clear()
        {
            mainPlayerSlots = new PowerUpSlotModel[3];
            
            // These are new flag instances; anything subscribed to the old ones stays attached to
            // those.
            PowerShotActive = new NotifiableValue<bool>(false);
            TeleportActive = new NotifiableValue<bool>(false);
            LaserSightActive = new NotifiableValue<bool>(false);
            QueuedPowerUps = new List<NotifiableValue<bool>>();

            for (var i = 0; i < 3; i++)
            {
                mainPlayerSlots[i] = new PowerUpSlotModel(i, PowerUpsConfigModel.GetPowerUp(ActivePowerupsModel.Slots[i].Value));
                mainPlayerSlots[i].TableModel = TableModel;
            }
        }

        private void onChanged(NotifiableValue<PowerUpType> obj)
        {
            // Every slot is refreshed from its current type, no matter which one changed, and gets
            // TableModel assigned again.
            for(var i = 0; i < 3; i++)
            {
                mainPlayerSlots[i].TableModel = TableModel;
                mainPlayerSlots[i].CurrentPowerUp.Value = PowerUpsConfigModel.GetPowerUp(ActivePowerupsModel.Slots[i].Value);
            }
        }

        public PowerUpSlotModel GetPowerUpSlot(int category)
        {
            // Out-of-range categories, negatives included, yield null.
            if (category >= 0 && category < mainPlayerSlots.Length)
            {
                return mainPlayerSlots[category];
            }

            return null;
        }

        private void onPowerUpUsed(PowerUpUsedVO obj)
        {
            var powerUp = PowerUpsConfigModel.GetPowerUp(obj.PowerUpId);
            // The slot index is the Category from the power-up's config.
            var slot = GetPowerUpSlot(powerUp.Category);
            if (PlayerGamestateModel.PlayerSocialModel.ID == obj.PlayerId)
            {
                if (obj.UsedBroke)
                {
                    // Broke values replace the normal ones when the signal says so. Config times
                    // are in milliseconds, so 30000 becomes a 30 s cooldown.
                    slot.TimeCooldown = powerUp.BrokeTimeCooldown / 1000.0f;
                    slot.RoundCooldown = powerUp.BrokeRoundCooldown;
                }
                else
                {
                    slot.TimeCooldown = powerUp.TimeCooldown / 1000.0f;
                    slot.RoundCooldown = powerUp.RoundCooldown;
                }
                slot.TimeUsed = UnityEngine.Time.time;
                // Example: ActiveTime 5000 with a 30 s cooldown, used at time 100, leaves
                // GetRemainingTime at max(25, 0) = 25 at time 105.
                slot.TimeActiveCooldown = powerUp.ActiveTime / 1000.0f;

                slot.RoundUsed = TableModel.RoundId;
                slot.RoundActiveCooldown = powerUp.ActiveRounds;
            }

            if (obj.PowerUpId == PowerUpType.POWER_SHOOT || obj.PowerUpId == PowerUpType.MOCK2 || obj.PowerUpId == PowerUpType.MOCK4)
            {
                // This is read from the power-up's "power" parameter, or 1 when it has none.
                // PowerShotController copies it onto the white balls.
                PowerShotBonusPower = (uint)powerUp.Parameters.GetInt("power", 1);
                PowerShotActive.Value = true;
            }
            else if (obj.PowerUpId == PowerUpType.AIM_HELPER || obj.PowerUpId == PowerUpType.MOCK5)
            {
                LaserSightActive.Value = true;
            }
            else if (obj.PowerUpId == PowerUpType.TELEPORT)
            {
                TeleportActive.Value = true;
            }
        }
    }
}
