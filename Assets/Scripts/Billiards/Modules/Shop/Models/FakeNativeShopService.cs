/*
 * No-op INativeShopService whose initialisation and purchase calls do nothing, so no store is
 * contacted.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    public class FakeNativeShopService : INativeShopService
    {
        public FakeNativeShopService() { }

        public void InitPaymentsInfo(IEnumerable<NativeShopItemData> items) { }

        public void Buy(string sku) { }
    }
}
