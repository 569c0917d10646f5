using Assets.Scripts.Billiards.Modules.Table.PracticeHistory;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public interface ITableTutorialModel
    {
        NotifiableValue<int> TutorialStep { get; set; }
        int CurrentBallToPot { get; set; }
        void Clear();

        /// <summary>
        /// The table layout comes from a HistoryData record, the type used by practice history.
        /// </summary>
        void SetupTable( HistoryData tableData );
    }
}
