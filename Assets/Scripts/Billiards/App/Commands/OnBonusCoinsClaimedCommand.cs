/*
 * Handles a server reply to a coin bonus claim, which arrives as a raw JSON string. It always
 * records the bonus timestamp and the server time. It updates the coin balance and dispatches the
 * claimed signal only when the reply has a status field.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class OnBonusCoinsClaimedCommand:Command
    {
        [Inject]
        public string message{ get; set; }
          
        [Inject]
        public PlayerGamestateModel PlayerGamestateModel{ get; set; }
        [Inject]
        public ServerTimeModel ServerTimeModel{ get; set; }
        [Inject]
        public GamechipsBonusClaimedSignal bonusClaimedSignal{ get; set; }
        public override void Execute()
        {
            JSON json = new JSON(message);
            JSON playerInfo = json.GetField("player_info");
            // Only the presence of the field counts; its value is never compared.
            bool hasStatus = json.HasField("status");

            // player_info and server_timestamp are read before the status check, so they are
            // expected in every reply. Numbers arrive as floats and are truncated to long.
            PlayerGamestateModel.PlayerGameplayModel.LastCoinsBonusTimestamp = (long)playerInfo.GetField ("last_coins_bonus_awarded_timestamp").n;
            ServerTimeModel.Timestamp = (long)json.GetField ("server_timestamp").n;
            if (hasStatus) 
            {
                PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gamechips.Value = (long)playerInfo.GetField ("coins").n;
                // Dispatched after the balance is written, so listeners see the new coin value.
                bonusClaimedSignal.Dispatch ();
            }
        }
    }
}
