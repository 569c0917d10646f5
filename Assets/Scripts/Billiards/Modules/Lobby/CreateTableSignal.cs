/*
 * Parameterless StrangeIoC signal; LobbyController dispatches it, after a delay, on entering
 * CONNECTING_TO_TABLE.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public class CreateTableSignal : Signal
    {
    }
}
