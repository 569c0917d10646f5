/*
 * Payload-free signal whose dispatch only triggers the listeners registered on it.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class MoveEndSignal : Signal
    {

    }
}
