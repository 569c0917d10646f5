/*
 * Signal that delivers one BallModel to its subscribers each time it fires.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using Model;
    using strange.extensions.signal.impl;

    public class MoveBallToTableSignal : Signal<BallModel> {}
}
