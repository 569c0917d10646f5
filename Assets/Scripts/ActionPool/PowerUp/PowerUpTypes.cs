/*
 * Declares a contract for objects with a settable integer category id. It also declares an enum of
 * power-up kinds, where NONE is -1 and the other members take fixed values 0 to 8, so
 * default(PowerUpType) is POWER_SHOOT.
 */
namespace Assets.Scripts.ActionPool.PowerUp
{
    public interface IPowerUpCategory
    {
        int CategoryId { get; set; }
    }

    public enum PowerUpType
    {
        NONE = -1,
        POWER_SHOOT = 0,
        AIM_HELPER = 1,
        STAINS = 2,
        TELEPORT = 3,
        MOCK1 = 4,
        MOCK2 = 5,
        MOCK3 = 6,
        MOCK4 = 7,
        MOCK5 = 8
    }
}
