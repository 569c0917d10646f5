/*
 * Signal that carries a BallController as its only argument to listeners.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using Balls;
    using strange.extensions.signal.impl;

    public class BallPocketedSignal : Signal<BallController> {}
}
