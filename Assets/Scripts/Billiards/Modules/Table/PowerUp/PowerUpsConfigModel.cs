/*
 * Holds power-up settings by type. A lookup for a type with no entry returns the type's default
 * value instead of throwing.
 */
using Assets.Scripts.ActionPool.PowerUp;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
    public class PowerUpsConfigModel
    {
        public Dictionary<PowerUpType, PowerUpModel> PowerUpsConfig;

        public PowerUpsConfigModel()
        {
            PowerUpsConfig = new Dictionary<PowerUpType, PowerUpModel>();
        }

        public PowerUpModel GetPowerUp(PowerUpType powerUpId)
        {
            if (PowerUpsConfig.ContainsKey(powerUpId))
            {
                return PowerUpsConfig[powerUpId];
            }

            return default(PowerUpModel);
        }
    }
}
