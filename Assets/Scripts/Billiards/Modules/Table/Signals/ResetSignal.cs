/*
 * Signal with no arguments, used as a plain notification for its listeners.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class ResetSignal : Signal
    {

    }
}
