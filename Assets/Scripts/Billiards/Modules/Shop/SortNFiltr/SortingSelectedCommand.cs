/*
 * Command run with an injected SortingType; it logs that type and stores it as the current sorting
 * in the shared SortingModel.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.SortNFiltr
{
    public class SortingSelectedCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public SortingModel SortingModel { get; set; }

        [Inject]
        public SortingType SortingType { get; set; }

        public override void Execute()
        {
            Debug.Log("Sorting: " + SortingType);
            SortingModel.CurrentSorting = SortingType;
        }
    }
}
