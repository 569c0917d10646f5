/*
 * Argument-free signal that InitializerSingelPlayer dispatches on a tween update after training
 * setup.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class TableStartSignal : Signal
    {

    }
}
