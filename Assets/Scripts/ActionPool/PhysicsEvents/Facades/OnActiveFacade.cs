/*
 * Facade over an IActive physics object that reports only activations: OnActiveChanged with true
 * goes to OnEvent and so to OnEventAction, at most once per frame, while false is ignored.
 */
using PoolPhysics.Components;


namespace Assets.Scripts.ActionPool.PhysicsEvents.Facades
{
    public class OnActiveFacade : AbstractFacade<IActive>
    {
        protected override void Register()
        {
            if (Component != null)
            {
                Component.OnActiveChanged += OnActive;
            }
        }

        protected override void UnRegister()
        {
            if (Component != null)
            {
                Component.OnActiveChanged -= OnActive;
            }
        }

        private void OnActive(bool active)
        {
            if (active)
            {
                OnEvent();
            }
        }
    }
}
