/*
 * StrangeIoC signal with no payload; dispatching it only notifies listeners.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Analytics.Signals
{
    public class StartSessionSignal : Signal
    {
    }
}
