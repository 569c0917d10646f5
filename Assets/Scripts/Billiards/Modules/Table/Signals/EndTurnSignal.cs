/*
 * Argument-free signal TableService fires on a wait-mode status once physics is initialized.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class EndTurnSignal : Signal
    {

    }
}
