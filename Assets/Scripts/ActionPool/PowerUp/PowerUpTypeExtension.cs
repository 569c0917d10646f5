/*
 * Maps each power-up type to the sprite name that UpdatePowerUpIcon looks up in DynamicSprite.
 */
using Assets.Scripts.Billiards.Modules.Table.PowerUp;

namespace Assets.Scripts.ActionPool.PowerUp
{
    public static class PowerUpTypeExtension
    {
        public static string GetPowerUpImage(this PowerUpType type)
        {
            switch (type)
            {
                case PowerUpType.POWER_SHOOT:
                    return "PowerUp_0";

                case PowerUpType.AIM_HELPER:
                    return "PowerUp_1";

                case PowerUpType.STAINS:
                    return "PowerUp_2";

                case PowerUpType.TELEPORT:
                    return "PowerUp_3";

                // Every other value, NONE included, gets the "Coming_Soon" sprite.
                default:
                    return "Coming_Soon";
            }
        }
    }
}
