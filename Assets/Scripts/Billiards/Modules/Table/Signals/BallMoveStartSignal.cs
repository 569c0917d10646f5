/*
 * Signal that hands one BallController to its listeners when dispatched.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using Balls;
    using strange.extensions.signal.impl;

    public class BallMoveStartSignal : Signal<BallController>
    {

    }
}
