using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    /// <summary>
    /// The items of one shop tab.
    /// </summary>
    public class ShopItemsModel
    {
        public List<ShopItemVO> ShopItems = new List<ShopItemVO>();
    }
}
