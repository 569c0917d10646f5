using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.WindowManager
{
    public class WindowAnimationModel
    {
        /// <summary>
        /// Durations in seconds of the window and scene animations.
        /// </summary>
        public static class AnimationSpeed
        {
            public const float Fast = 0.3f;
            public const float Slow = 0.6f;
        }

        /// <summary>
        /// True while a window animates in or out.
        /// </summary>
        public NotifiableValue<bool> IsAnimationPlay { get; private set; }

        public WindowAnimationModel()
        {
            IsAnimationPlay = new NotifiableValue<bool>(false);
        }
    }
}
