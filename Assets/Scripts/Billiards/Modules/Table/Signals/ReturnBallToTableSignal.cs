/*
 * Argument-free signal; listeners learn only that it was dispatched, nothing more.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class ReturnBallToTableSignal : Signal
    {

    }
}
