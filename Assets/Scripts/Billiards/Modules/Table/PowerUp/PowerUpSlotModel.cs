/*
 * Tracks one power-up slot's cooldowns: the time and round it was last used, and how long a
 * cooldown and an active period run from there. A slot is ready only outside simulation, on the
 * turn side its power-up allows, and when neither the longer time window nor the longer round
 * window has anything left. TableModel must be assigned before any of these checks run.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
    public class PowerUpSlotModel
    {
        public PowerUpSlotModel(int category, PowerUpModel initialModel)
        {
            Category = category;
            CurrentPowerUp = new NotifiableValue<PowerUpModel>(initialModel);
        }

        public int Category { get; private set; }
        public TableModel TableModel { get; set; }
        public NotifiableValue<PowerUpModel> CurrentPowerUp;

        public float TimeUsed { get; set; }
        public float TimeCooldown { get; set; }
        public float TimeActiveCooldown { get; set; }

        public float RoundUsed { get; set; }
        public float RoundCooldown { get; set; }
        public float RoundActiveCooldown { get; set; }

        public bool IsActive()
        {
            if (TableModel.TableState == TableStates.Simulation)
            {
                return false;
            }

            // The power-up is usable on the player's own turn only when it is not
            // opponents-turn-only, and on the opponent's turn only when it is.
            if (TableModel.IsMyTurn() == CurrentPowerUp.Value.OpponentsTurnOnly)
            {
                return false;
            }

            return GetRemainingTime() == 0 && GetRemainingRounds() == 0;
        }

        public float GetRemainingRounds()
        {
            // Example: RoundUsed 5, RoundId 6, RoundCooldown 3 and RoundActiveCooldown 1 give
            // max(2, 0) = 2 rounds left; negative results clamp to 0.
            var remainingRoundsCD = RoundCooldown - (TableModel.RoundId - RoundUsed);
            var remainingRoundsActiveCD = RoundActiveCooldown - (TableModel.RoundId - RoundUsed);

            return Mathf.Max(0, Mathf.Max(remainingRoundsCD, remainingRoundsActiveCD));
        }

        public float GetRemainingTime()
        {
            var ret = TimeCooldown - (Time.time - TimeUsed);
            var retActiveCD = TimeActiveCooldown - (Time.time - TimeUsed);
            return Mathf.Max(0, Mathf.Max(ret, retActiveCD));
        }

        public float GetRemainingTimePercent()
        {
            // Returning early avoids a division by zero; the percent is measured against
            // TimeCooldown alone.
            if (TimeCooldown == 0)
            {
                return 0;
            }
            return GetRemainingTime() / TimeCooldown;
        }
    }
}
