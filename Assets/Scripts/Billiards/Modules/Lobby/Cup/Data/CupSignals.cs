using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Data
{
    /// <summary>
    /// The cup service's message on the players, slots and winners of the cup.
    /// </summary>
    public class ParsePlayersStatusUpdateSignal : Signal<JSON> { }

    /// <summary>
    /// The cup model's players status has been updated.
    /// </summary>
    public class PlayersStatusUpdateSignal : Signal { }

    public class NewWinnerInCupSignal : Signal<WinnersInCup> { }

    public class CupGameplayUpdateSignal : Signal<GameplayInCup> { }
}
