/*
 * A runner that plays the IAnimation on the same object out, over 0.3 seconds.
 */
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Animations;
using UnityEngine;

namespace Assets.Scripts.ActionPool.Helpers.Runners
{
    [RequireComponent(typeof(IAnimation))]
    public class AnimationOutRunner : ActionRunner
    {
        public override void Run()
        {
            GetComponent<IAnimation>().AnimationOut(0.3f);
        }
    }
}
