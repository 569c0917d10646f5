/*
 * Plain per-player flags and one prize value, all false or zero until set.
 */
using Game.Common.Shared;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class ExtrasModel
    {
        public bool MobileMigrationRewarded;
        public bool ShouldShowWarmupBonus;
        public int FirstMatchPrize;
        public bool DidShowWelcomeMessage;
        public bool DidChooseFirstAvatar;
        public bool DidReceiveWelcomeGift;
    }
}
