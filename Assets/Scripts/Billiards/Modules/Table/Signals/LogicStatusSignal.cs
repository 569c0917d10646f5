/*
 * Signal that TableService dispatches with the fields parsed from a logic_status message.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;
    using SignalsData;

    public class LogicStatusSignal : Signal<LogicStatusSignalData>
    {
	
    }
}
