/*
 * StrangeIoC signal dispatching a single MatchingProgress value to its listeners.
 */
using Assets.Scripts.ActionPool.Analytics.Helper;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Analytics.Signals
{
    public class MatchingProgressSignal : Signal<MatchingProgress>
    {
        
    }
}
