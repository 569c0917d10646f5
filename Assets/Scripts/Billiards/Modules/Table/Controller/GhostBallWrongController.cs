/*
 * Each frame, shows a warning sprite on the ghost ball when the current aim is judged wrong, and
 * hides it otherwise. The judgement comes from the injected IGhostBallWrong, so the rules depend
 * on which implementation is bound.
 */
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Controller
{
    public class GhostBallWrongController : StrangeBehaviour
    {
        [Inject] public RullerModel RullerModel { get; set; }

        [Inject] public IGhostBallWrong GhostBallWrong { get; set; }

        [SerializeField] private GhostBallView ghostBall;
        [SerializeField] private SpriteRenderer spriteRenderer;

        public void Update()
        {
            // The conditions are checked left to right and stop at the first false one, so HitBall
            // is read only when HasHitBall is true.
            if (RullerModel.IsEnabled &&
                !ghostBall.IsHidden &&
                ghostBall.HasHitBall && !GhostBallWrong.IsMoveValid(ghostBall.HitBall.Model))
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
