/*
 * Carries a ball id, the ball's center as a Vector2 and the raw message text.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using UnityEngine;
    using strange.extensions.signal.impl;

    public class PositionBallSignal : Signal<int, Vector2, string>
    {
	
    }
}
