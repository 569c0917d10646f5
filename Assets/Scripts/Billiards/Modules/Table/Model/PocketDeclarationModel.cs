/*
 * Observable state for declaring a pocket: whether hole selection is switched on, which starts
 * off, and which hole is chosen.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public class PocketDeclarationModel
    {
        public PocketDeclarationModel()
        {
            SelectHole = new NotifiableValue<bool>(false);
            // Starts at -1, before any hole id has been set.
            SelectedHoleID = new NotifiableValue<int>(-1);
        }

        public NotifiableValue<bool> SelectHole { get; set; }
        public NotifiableValue<int> SelectedHoleID { get; set; }
    }
}
