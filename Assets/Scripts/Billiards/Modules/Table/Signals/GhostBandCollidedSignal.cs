/*
 * Same payload shape as GhostBallCollidedSignal: a GhostBallView and a RaycastHit2D.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using Cue;
    using strange.extensions.signal.impl;
    using UnityEngine;

    public class GhostBandCollidedSignal : Signal<GhostBallView, RaycastHit2D> { }
}
