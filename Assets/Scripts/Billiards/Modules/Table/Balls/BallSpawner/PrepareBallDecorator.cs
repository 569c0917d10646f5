/*
 * Passes Init and PrepareBall on to an injected inner IPrepareBall, so subclasses can add work
 * around the wrapped preparation.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner
{
    public class PrepareBallDecorator : IPrepareBall
    {
        
        [Inject]
        public IPrepareBall PrepareBallToDecorate { get; set; }

        public void Init(string ballsType)
        {
            // Init is forwarded without a null check, unlike PrepareBall below.
            PrepareBallToDecorate.Init(ballsType);
        }


        /// <summary>
        /// Subclasses call this first, so the wrapped preparation happens before their own
        /// additions.
        /// </summary>
        public virtual void PrepareBall(GameObject ballObject, BallModel ballModel)
        {
            if (PrepareBallToDecorate != null)
            {
                PrepareBallToDecorate.PrepareBall(ballObject, ballModel);
            }
        }
    }
}
