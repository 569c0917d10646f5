/*
 * StrangeIoC signal dispatching a single int value to its listeners.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Analytics.Signals
{
    public class PlayerLevelUpSignal : Signal<int>
    {
        
    }
}
