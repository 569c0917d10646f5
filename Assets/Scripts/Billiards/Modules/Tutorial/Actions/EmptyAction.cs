/*
 * Finishes synchronously inside Perform, acting as a no-op step.
 */
namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class EmptyAction : ATutorialAction
    {
        public override void Perform()
        {
            Finished(this);
        }
    }
}
