/*
 * Parameterless signal that LobbyController dispatches, after the slow animation delay, on
 * entering TUTORIAL.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public class OpenTutorialSignal : Signal
    {
    }
}
