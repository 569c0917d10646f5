/*
 * On Start, hands the opponent's results and nickname to every IPlayerResults component under this
 * object.
 */
using Assets.Scripts.ActionPool.Player;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.ResultsScreen
{
    public class OpponentResultsModelLoad : StrangeBehaviour
    {
        [Inject]
        public GameResultsModel GameResultsModel { get; set; }

        [Inject("OpponentPlayerInfoModel")]
        public PlayerInfoModel OpponentPlayerInfoModel { get; set; }

        protected override void Start()
        {
            base.Start();
            string nickname = OpponentPlayerInfoModel.Nickname.Value;

            // The first argument, false, makes each receiver draw itself in its opponent layout.
            foreach (var pattern in GetComponentsInChildren<IPlayerResults>())
            {
                pattern.Init(false, GameResultsModel.OpponentResultsModel, nickname);
            }
        }
    }
}
