/*
 * Holds the shared tooltip display time, 10 seconds, used as the delay before an automatic hide.
 */
namespace Assets.Scripts.Billiards.App.Tooltip
{
    public class TooltipAnimationSpeed
    {
        public TooltipAnimationSpeed()
        {
        }

        public static float ShowDurationNormal
        {
            get
            {
                return 10f;
            }
        }
    }
}
