/*
 * Signal TableService dispatches with the whole parsed JSON of a results message.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;
    using UnityEngine;

    public class ParseGameResultsSignal : Signal<JSON>
    {
	
    }
}
