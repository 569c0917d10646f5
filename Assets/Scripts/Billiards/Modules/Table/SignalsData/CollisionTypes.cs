namespace Assets.Scripts.Billiards.Modules.Table.SignalsData
{
    public enum CollisionTypes
    {
        /// <summary>
        /// Ball is 0, so unset collision data reads as a ball hit.
        /// </summary>
        Ball,
        Band,
        Pocket
    }
}
