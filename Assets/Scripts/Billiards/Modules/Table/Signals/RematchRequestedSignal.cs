/*
 * Payload-free signal acting only as a notification to its registered listeners.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class RematchRequestedSignal : Signal
    {

    }
}
