/*
 * Signal carrying a currency type and a window manager; dispatching it runs
 * OpenCurrencyWindowCommand.
 */
using Assets.Scripts.ActionPool.Currency.CurrencyWindow;
using strange.extensions.signal.impl;

namespace Assets.Scripts.ActionPool.Currency.Signals
{
    public class OpenCurrencyWindowSignal : Signal<CurrencyType, CurrencyWindowsManager>
    {
    }
}
