/*
 * Applies the opponent's cue from the table connection model to this object's CueChanger.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.Table
{
    public class LoadOpponentCue : StrangeBehaviour
    {
        private CueChanger CueChanger;

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        protected override void Start()
        {
            base.Start();
            // This assumes a CueChanger component sits on the same GameObject. GetComponent
            // returns null if it does not.
            GetComponent<CueChanger>().SetCue(TableConnectionModel.OpponentCue);
        }
    }
}
