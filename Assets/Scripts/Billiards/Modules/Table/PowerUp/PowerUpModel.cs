using Assets.Scripts.ActionPool.PowerUp;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
    /// <summary>
    /// Struct: assignment copies field values, so setting a field on a copy leaves the original's
    /// fields unchanged.
    /// </summary>
    public struct PowerUpModel
    {
        public PowerUpType Id;
        public int Category;
        public int Cost;
        public int RoundCooldown;
        public int BrokeRoundCooldown;
        public int ActiveRounds;
        public int TimeCooldown;
        public int BrokeTimeCooldown;
        public int ActiveTime;
        public bool OpponentsTurnOnly;
        public JSON Parameters;
    }
}
