/*
 * Parameterless StrangeIoC signal type; its listeners receive no arguments.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public class LobbyStartSignal : Signal
    {
    }
}
