/*
 * StrangeIoC signal dispatching one string to its listeners.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Analytics.Signals
{
    public class ParseABTestSignal : Signal<string>
    {
    }
}
