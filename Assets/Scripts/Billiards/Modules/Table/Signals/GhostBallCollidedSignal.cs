/*
 * Signal pairing a GhostBallView with a RaycastHit2D for its listeners on dispatch.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using Cue;
    using strange.extensions.signal.impl;
    using UnityEngine;

    public class GhostBallCollidedSignal : Signal<GhostBallView, RaycastHit2D> {}
}
