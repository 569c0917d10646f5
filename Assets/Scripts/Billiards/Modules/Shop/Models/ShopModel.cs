using System.Linq;

namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    /// <summary>
    /// The shop's gold and gamechips tabs, and whether the player has opened the shop yet.
    /// </summary>
    public class ShopModel
    {
        public ShopItemsModel goldShopItemsModel = new ShopItemsModel();
        public ShopItemsModel gamechipsShopItemsModel = new ShopItemsModel();

        public bool ShopWasSeenByPlayer { get; set; }

        /// <summary>
        /// Searches both tabs; null when no item has this id.
        /// </summary>
        public ShopItemBaseVO GetShopItemByPurchaseId(string purchaseId)
        {
            return goldShopItemsModel.ShopItems.Concat(gamechipsShopItemsModel.ShopItems).FirstOrDefault(item => item.Id == purchaseId);
        }
    }
}
