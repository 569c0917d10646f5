/*
 * Registers a newly created filter toggle by adding its type to the shared FiltersModel; the set
 * ignores a type that is already present.
 */
namespace Assets.Scripts.Billiards.Modules.Shop.SortNFiltr
{
    public class FilterCreatedCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public FiltersModel filters { get; set; }

        [Inject]
        public FilterType type { get; set; }

        public override void Execute()
        {
            filters.Add(type);
        }
    }
}
