/*
 * Holds one collectible's config entry, filled per item by ParseCollectibleCommand, with Type
 * taken from the list it came from.
 */
using Assets.Scripts.ActionPool.ChooseCollectible;

namespace Assets.Scripts.ActionPool.Collectible
{
    public class CollectibleItemConfigModel
    {
        public string id;
        public int price;
        public int order;
        public bool hidden;
        public string currency;
        public CollectibleType Type;
    }
}
