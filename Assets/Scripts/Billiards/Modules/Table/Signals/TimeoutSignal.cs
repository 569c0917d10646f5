/*
 * Signal with no payload, serving only as a bare notification to listeners.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class TimeoutSignal : Signal
    {

    }
}
