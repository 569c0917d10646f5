using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Modules.Table.SignalsData
{
    public struct BallCollisionSignalData
    {
        /// <summary>
        /// In a default instance, CollisionType reads as Ball (0).
        /// </summary>
        public BallModel Ball;
        public CollisionTypes CollisionType;
    }
}
