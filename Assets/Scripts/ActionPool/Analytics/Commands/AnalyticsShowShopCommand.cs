/*
 * Command that, when run, reads the player's four in-game currency balances from the gamestate
 * model and reports them, with the injected shop button id, through
 * AnalyticsEvents.SendShopOpenEvent.
 */
namespace Assets.Scripts.ActionPool.Analytics.Commands
{
    
    public class AnalyticsShowShopCommand : strange.extensions.command.impl.Command {
        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public Billiards.App.Models.PlayerModels.PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public Helper.ShopButtonID buttonID { get; set; }
        
        public override void Execute()
        {
            // The (int) casts narrow whatever numeric type the currency fields hold to the int
            // parameters that SendShopOpenEvent takes.
            int gamechips = (int) PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gamechips;
            int gold = (int) PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gold;
            int hearts = (int) PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Hearts;
            int rewardPoints = (int) PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.RewardPoints;
            AnalyticsEvents.SendShopOpenEvent(buttonID, gamechips, gold, hearts, rewardPoints );
        }
    }
}
