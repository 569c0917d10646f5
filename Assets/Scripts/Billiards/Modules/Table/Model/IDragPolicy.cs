namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public interface IDragPolicy
    {
        /// <summary>
        /// Decides per ball; the model alone must carry what the policy needs.
        /// </summary>
        bool CanBallBeDragged( BallModel ballModel );

    }
}
