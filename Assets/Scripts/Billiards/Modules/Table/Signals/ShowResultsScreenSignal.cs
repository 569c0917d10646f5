/*
 * Parameterless signal; the dispatch alone notifies its listeners, with no data attached.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;
    using UnityEngine;

    public class ShowResultsScreenSignal : Signal
    {
	
    }
}
