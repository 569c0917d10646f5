/*
 * Argument-free signal that only triggers its registered listeners when dispatched.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class SimulationStopSignal : Signal
    {

    }
}
