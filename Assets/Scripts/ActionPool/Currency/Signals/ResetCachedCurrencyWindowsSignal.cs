/*
 * Parameterless signal that runs ResetCurrencyWindowsCacheCommand when dispatched.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.ActionPool.Currency.Signals
{
    public class ResetCachedCurrencyWindowsSignal : Signal
    { }
}
