/*
 * Plain pair of a cost and an item count; as a struct it is copied on assignment, and both fields
 * default to 0.
 */
namespace Assets.Scripts.ActionPool.Gacha
{
    public struct GachaModel
    {
        public int cost;
        public int itemsAmount;
    }
}
