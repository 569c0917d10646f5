/*
 * Holds the chosen power-up type for each of three categories as observable values, all starting
 * as NONE. PowerUpSlotsManager reads and writes the entry at its CategoryId.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.Modules.Table.PowerUp;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.PowerUp.Model
{
    public class ActivePowerupsModel
    {
        public List<NotifiableValue<PowerUpType>> Slots = new List<NotifiableValue<PowerUpType>>();

        public ActivePowerupsModel()
        {
            Slots.Add(new NotifiableValue<PowerUpType>(PowerUpType.NONE));
            Slots.Add(new NotifiableValue<PowerUpType>(PowerUpType.NONE));
            Slots.Add(new NotifiableValue<PowerUpType>(PowerUpType.NONE));
        }
    }
}
