/*
 * Shows or hides the ghost ball sprite each frame. The sprite is on only when the ruler is
 * enabled, the ghost ball has a ball or band target, the laser sight state matches needsPowerUp
 * exactly, and any struck ball passes the move-validity check; a band target skips that check.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    using Assets.Scripts.Common.Helpers;
    using UnityEngine;
    using Assets.Scripts.Billiards.Modules.Table.PowerUp;
    using Assets.Scripts.Billiards.Modules.Table.Model;

    public class GhostBallController : StrangeBehaviour
    {
        [SerializeField]
        private GhostBallView ghostBall;
        [SerializeField]
        private SpriteRenderer spriteRenderer;
        [SerializeField]
        private bool needsPowerUp=false;

        [Inject]
        public RullerModel RullerModel { get; set; }
        [Inject]
        public TablePowerUpsModel PowersModel { get; set; }
        [Inject]
        public IGhostBallWrong GhostBallWrongModel { get; set; }

        public void Update()
        {
            if (RullerModel.IsEnabled
                && !ghostBall.IsHidden
                && needsPowerUp == (bool)PowersModel.LaserSightActive
                && (!ghostBall.HasHitBall || (ghostBall.HasHitBall && this.GhostBallWrongModel.IsMoveValid(ghostBall.HitBall.Model))))
            {
                spriteRenderer.enabled = true;
            }
            else
            {
                spriteRenderer.enabled = false;
            }
        }
    }
}
