using System;

namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models
{
    /// <summary>
    /// Maps the server's lower-case names ("normal", "guaranteed", "coins", ...) to the enum members
    /// of the same name.
    /// </summary>
    public static class DailyBonusHelper
    {
        public static DailyBonusDayType GetDailyBonusTypeEnum(string value)
        {
            return Parse<DailyBonusDayType>(value);
        }

        public static DailyBonusRewardTypes GetDailyBonusRewardTypeEnum(string value)
        {
            return Parse<DailyBonusRewardTypes>(value);
        }

        public static DailyBonusRewardItemType GetDailyBonusRewardItemTypeEnum(string value)
        {
            return Parse<DailyBonusRewardItemType>(value);
        }

        private static T Parse<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }
    }
}
