using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.DailyBonus
{
    public interface IDailyBonusTicketElementsFactory
    {
        Sprite GetTicketImage();

        Sprite GetRewardIcon();

        /// <summary>
        /// The reward value comes back as a string rather than an int.
        /// </summary>
        string GetRewardValue();

        Sprite GetShineImage();

        Color GetTitleFontColor();

        Color GetRewardFontColor();
    }
}
