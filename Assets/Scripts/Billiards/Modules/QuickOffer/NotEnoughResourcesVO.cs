using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.Modules.QuickOffer
{
    /// <summary>
    /// What the player holds and what was needed, for the quick offer of the missing currency.
    /// </summary>
    public class NotEnoughResourcesVO
    {
        public int ownedValue;
        public int requiredValue;
        public CurrencyType currency;
    }
}
