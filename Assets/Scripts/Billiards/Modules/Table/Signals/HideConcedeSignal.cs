/*
 * Signal with no arguments; dispatching it only notifies its registered listeners.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class HideConcedeSignal : Signal
    {

    }
}
