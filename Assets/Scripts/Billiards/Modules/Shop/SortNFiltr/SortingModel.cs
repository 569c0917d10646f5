/*
 * Holds the sorting type most recently chosen for the shop.
 */
namespace Assets.Scripts.Billiards.Modules.Shop.SortNFiltr
{
    public class SortingModel
    {
        public SortingType CurrentSorting { get; set; }
    }
}
