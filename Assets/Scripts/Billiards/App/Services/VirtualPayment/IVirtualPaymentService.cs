/*
 * Contract for virtual purchases. Gacha boxes, by integer id, and items, by string id, also take
 * the PurchasePlaces value of the purchase; table and currency items take only the item id.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;

namespace Assets.Scripts.Billiards.App.Services.VirtualPayment
{
    public interface IVirtualPaymentService
    {
        void BuyGachaBox(int box_id, PurchasePlaces purchasePlace);
        void BuyItem(string itemId, PurchasePlaces purchasePlace);
        void BuyTableItem(string itemId);
        void BuyCurrencyItem(string itemId);
    }
}
