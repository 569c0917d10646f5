/*
 * Strange signal with no payload; dispatching it just notifies its listeners.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile
{
    public class OpenMyCuesInPlayerProfileSignal : Signal
    {
    }
}
