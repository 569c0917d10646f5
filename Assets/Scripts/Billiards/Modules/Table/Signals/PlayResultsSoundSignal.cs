/*
 * Signal that passes a single boolean flag to its listeners when dispatched.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class PlayResultsSoundSignal : Signal<bool>
    {
	
    }
}
