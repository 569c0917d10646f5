/*
 * Applies a stored HistoryData layout through the tutorial model and finishes immediately; every
 * Perform applies the same data object again.
 */
using Assets.Scripts.Billiards.Modules.Table.PracticeHistory;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class SetupTableAction : ATutorialAction
    {
        [Inject]
        public ITableTutorialModel TableTutorialModel { get; set; }

        private HistoryData tableData;

        public SetupTableAction(HistoryData data)
        {
            tableData = data;
        }

        public override void Perform()
        {
            TableTutorialModel.SetupTable(tableData);
            Finished(this);
        }
    }
}
