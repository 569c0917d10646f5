/*
 * Signal carrying one integer to its listeners; same shape as StartTurnSignal here.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class PlayerTurnSignal : Signal<int>
    {

    }
}
