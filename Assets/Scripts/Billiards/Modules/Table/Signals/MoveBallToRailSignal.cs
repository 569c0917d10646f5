/*
 * Signal carrying a BallModel as its single argument to its listeners.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using Model;
    using strange.extensions.signal.impl;

    public class MoveBallToRailSignal : Signal<BallModel>
    {
    }
}
