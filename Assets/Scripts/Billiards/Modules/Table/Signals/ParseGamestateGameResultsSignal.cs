/*
 * Signal passing a single JSON object to its listeners each time it fires.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;
    using UnityEngine;

    public class ParseGamestateGameResultsSignal : Signal<JSON>
    {
	
    }
}
