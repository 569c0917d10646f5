/*
 * Argument-free signal; its listeners get no data when it is dispatched.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class OpponentLeftTableSignal : Signal
    {

    }
}
