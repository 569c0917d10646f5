namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models
{
    /// <summary>
    /// State shared by the ticket screen's controllers while it animates.
    /// </summary>
    public class DailyBonusAnimationModel
    {
        public DailyBonusAnimationState AnimationState { get; set; }
        public DailyBonusScrollController ScrollController { get; set; }
    }
}
