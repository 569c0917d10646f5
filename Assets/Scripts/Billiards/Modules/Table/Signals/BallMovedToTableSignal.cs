/*
 * Signal delivering one BallController to its listeners each time it fires.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using Balls;
    using strange.extensions.signal.impl;

    public class BallMovedToTableSignal : Signal<BallController> {}
}
