/*
 * Parameterless signal that only notifies its registered listeners when it is dispatched.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class OpponentRequestedRematchSignal : Signal
    {

    }
}
