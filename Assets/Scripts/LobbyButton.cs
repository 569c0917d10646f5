using System;
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Common.Helpers;

/// <summary>
/// A lobby button whose click runs the handlers that initializers attached, then reports a table
/// click to analytics.
/// </summary>
public class LobbyButton : StrangeBehaviour {

    [Inject]
    public AnalyticsEvents AnalyticsEvents
    {
        get;
        set;
    }

    [Inject]
    public ChooseLevelModel ChooseLevelModel
    {
        get;
        set;
    }


    public Action OnClickAction;

    public void OnClick()
    {
        // With no handler attached, a click neither does anything nor sends analytics.
        if (OnClickAction != null)
        {
            OnClickAction();

            // The level is read after the handlers run, so a LobbyChooseLevel handler on this
            // button has already stored its level here.
            var tableName = ChooseLevelModel.ActualLevel.ToString();
            var typeId = 0;
            // Type id and players online are always sent as 0.
            var playersOnline = 0;

            AnalyticsEvents.SendTableClickEvent(tableName, typeId, playersOnline);
        }

    }
}
