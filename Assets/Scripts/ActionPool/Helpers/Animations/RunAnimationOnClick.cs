/*
 * Toggles an animation in and out on each click of a button, taking 0.3 seconds each way;
 * Animation must be assigned before the first click.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Animations;

namespace Assets.Scripts.ActionPool.Helpers.Animations
{
    public class RunAnimationOnClick : MonoBehaviour, IRunAnimation
    {
        [SerializeField] private Button View;

        public IAnimation Animation { get; set; }

        /// <summary>
        /// True while the animation is shown; the first click plays AnimationIn.
        /// </summary>
        bool AnimationIn;

        public void Awake()
        {
            View.onClick.AddListener(OnClick);
        }

        public void OnDestroy()
        {
            View.onClick.RemoveListener(OnClick);
        }

        void OnClick()
        {
            if (AnimationIn)
                Animation.AnimationOut(0.3f);
            else
                Animation.AnimationIn(0.3f);
            AnimationIn = !AnimationIn;
        }
    }
}
