/*
 * On Start, hands the local player's results and nickname to every IPlayerResults component under
 * this object.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.ResultsScreen
{
    public class PlayerResultsModelLoad : StrangeBehaviour
    {
        [Inject]
        public GameResultsModel GameResultsModel { get; set; }

        [Inject]
        public PlayerGamestateModel GamestateModel { get; set; }

        protected override void Start()
        {
            base.Start();
            string nickname = GamestateModel.PlayerSocialModel.Nickname;

            // The first argument, true, marks these receivers as the current player's, which
            // LevelBarController needs before it will show itself.
            foreach (var pattern in GetComponentsInChildren<IPlayerResults>())
            {
                pattern.Init(true, GameResultsModel.PlayerResultsModel, nickname);
            }
        }
    }
}
