/*
 * Signal carrying one string; dispatching it runs OnCurrencyConvertResultCommand.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.ActionPool.Currency.Signals
{
    public class OnCurrencyConvertResultSignal : Signal<string>
    {
    }
}
