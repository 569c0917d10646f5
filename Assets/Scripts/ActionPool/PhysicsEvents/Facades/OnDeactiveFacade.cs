/*
 * Reports the opposite edge to the activation facade: only OnActiveChanged with false reaches
 * OnEvent, so OnEventAction fires when the IActive object is switched off, at most once per frame.
 */
using PoolPhysics.Components;


namespace Assets.Scripts.ActionPool.PhysicsEvents.Facades
{
    public class OnDeactiveFacade : AbstractFacade<IActive>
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
            if (!active)
            {
                OnEvent();
            }
        }
    }
}
