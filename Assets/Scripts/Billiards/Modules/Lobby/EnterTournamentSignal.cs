/*
 * Parameterless signal that LobbyController dispatches when moving from CUP_TABLE_SELECT into
 * MATCHING_CUP_PLAYERS.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public class EnterTournamentSignal : Signal
    {
    }
}
