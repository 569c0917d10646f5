/*
 * Sizes the ghost ball to match the white ball each time the object leaves the pool.
 * StartAfterPool reads the white ball's world x scale from the injected collection and applies it
 * uniformly as the local scale; First throws if no white ball is present.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    using Assets.Scripts.Common.Helpers;
    using Assets.Scripts.Common.Helpers.ExtensionMethods;
    using Assets.Scripts.Billiards.Modules.Table.Model;
    using System.Linq;
    using Assets.Scripts.Billiards.App.Models;

    public class GhostBallScaller : StrangeBehaviour, IPoolableBehaviour
    {
        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }
        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }
        [Inject("AllBalls")]
        public BallsCollection BallsCollection { get; set; }

        public void StartAfterPool()
        {
            float scale = this.BallsCollection
                .Balls
                .Where(x => x.Model.BallType == PoolPhysics.Balls.BallType.WHITE)
                .First()
                .transform
                .lossyScale.x;

            var newScale = new UnityEngine.Vector3(scale, scale, scale);
            this.transform.localScale = newScale;
        }

        /// <summary>
        /// Nothing is undone on return, because the scale is set again on the next StartAfterPool.
        /// </summary>
        public void OnReturnToPool()
        {
        }
    }
}
