/*
 * Payload naming which player used which power-up, carried by one signal for a use and one for an
 * attempt.
 */
using Assets.Scripts.ActionPool.PowerUp;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
    public class PowerUpUsedVO
    {
        public int PlayerId;
        public PowerUpType PowerUpId;
        /// <summary>
        /// When true, TablePowerUpsModel applies the broke cooldowns.
        /// </summary>
        public bool UsedBroke;
    }

    public class PowerUpUsedSignal : Signal<PowerUpUsedVO> { }
    public class TryToUsePowerUpSignal : Signal<PowerUpUsedVO> { }
}
