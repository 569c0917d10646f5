/*
 * Signal TableService dispatches with the Board object from a ball_positions message.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;
    using UnityEngine;

    public class UpdateBoardSignal : Signal<JSON>
    {
	
    }
}
