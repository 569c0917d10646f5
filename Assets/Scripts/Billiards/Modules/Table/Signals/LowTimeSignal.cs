/*
 * Parameterless signal; listeners receive no data at all when it is dispatched.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class LowTimeSignal : Signal
    {
	
    }
}
