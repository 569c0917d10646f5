/*
 * Declares a signal that passes a ReconnectToTournamentVO to its listeners.
 */
using Assets.Scripts.Billiards.Modules.Cup;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup
{
    public class ReconnectToTournamentSignal : Signal<ReconnectToTournamentVO> { }
}
