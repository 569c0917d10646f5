/*
 * Signal with no payload, a bare notification for the listeners registered on it.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class SimulationStartSignal : Signal
    {

    }
}
