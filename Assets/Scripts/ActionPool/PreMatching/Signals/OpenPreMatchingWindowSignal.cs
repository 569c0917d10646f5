/*
 * Parameterless signal mapped to OpenPrematchingWindowCommand by PreMatchingWindowContextConfig.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.ActionPool.PreMatching.Signals
{
    public class OpenPreMatchingWindowSignal : Signal
    {

    }
}
