/*
 * Handles the server reply to collecting the warmup bonus. When status is exactly "Ok", it
 * reparses player info from the same message through ParsePlayerInfoSignal and turns off the
 * warmup bonus flag.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Models.GameModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using UnityEngine;

public class WarmupBonusCollectedCommand:Command
{
    [Inject]
    public string Message{ get; set; }

    [Inject]
    public PlayerGamestateModel PlayerGamestateModel{ get; set; }
    [Inject]
    public ParsePlayerInfoSignal ParsePlayerInfoSignal{ get; set; }
    
    public override void Execute()
    {
        JSON json = new JSON(Message);
        // A missing status and any value other than "Ok" both count as failure and change nothing.
        bool hasSuccessField = json.HasField("status") && json.GetField("status").str == "Ok";

        if (hasSuccessField)
        {
            // The whole reply is handed to the player info parser, so it is expected to carry the
            // gamestate fields.
            ParsePlayerInfoSignal.Dispatch(new JSON(Message));
            PlayerGamestateModel.ExtrasModel.ShouldShowWarmupBonus = false;
        }
    }
}
