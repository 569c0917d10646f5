/*
 * Signal carrying one integer to its listeners, with no other payload.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class BallEliminatedSignal : Signal<int>
    {

    }
}
