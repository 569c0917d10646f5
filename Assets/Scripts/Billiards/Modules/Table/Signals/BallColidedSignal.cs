/*
 * Signal that passes a single BallCollisionSignalData payload to its listeners.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using SignalsData;
    using strange.extensions.signal.impl;
    using UnityEngine;
    using Model;

    public class BallColidedSignal : Signal<BallCollisionSignalData>
    {
	
    }
}
