using System.Collections.Generic;
namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    public interface INativeShopService
    {
        /// <summary>
        /// Accepts any IEnumerable, so it may be a lazy sequence enumerated on use.
        /// </summary>
        void InitPaymentsInfo( IEnumerable<NativeShopItemData> items );

        void Buy( string sku );
    }
}
