/*
 * Signal TableService dispatches with the current player id once physics is initialized.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class StartTurnSignal : Signal<int>
    {

    }
}
