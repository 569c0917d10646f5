/*
 * Empties the shared FiltersModel, removing every filter type from the selection.
 */
namespace Assets.Scripts.Billiards.Modules.Shop.SortNFiltr
{
    public class FiltersClearCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public FiltersModel filters { get; set; }

        public override void Execute()
        {
            filters.Clear();
        }
    }
}
