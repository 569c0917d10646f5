/*
 * Three currency kinds numbered 0 to 2 in declaration order, with HEARTS as the default value.
 */
namespace Assets.Scripts.ActionPool.Currency
{
    public enum CurrencyType
    {
        HEARTS,
        COINS,
        CRYSTALS
    }
}
