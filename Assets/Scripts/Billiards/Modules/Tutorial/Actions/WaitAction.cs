/*
 * Raises Finished after the given delay in seconds through a DOTween delayed call; Perform itself
 * returns immediately.
 */
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class WaitAction : ATutorialAction
    {
        private float delay;

        public WaitAction(float delay)
        {
            this.delay = delay;
        }

        public override void Perform()
        {
            DOVirtual.DelayedCall(delay, AfterWait);
        }

        private void AfterWait()
        {
            Finished(this);
        }
    }
}
