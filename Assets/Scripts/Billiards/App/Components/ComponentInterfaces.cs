/*
 * Two component contracts: a parameterless AfterUpdateText hook, and paired in and out animations
 * that each take a duration.
 */
namespace Assets.Scripts.Billiards.App.Components
{
    public interface IAfterUpdateText
    {
        void AfterUpdateText();
    }

    public interface IInOutAnimation
    {
        void AnimateIn(float duration);
        void AnimateOut(float duration);
    }
}
