/*
 * Facade over an IOnDestroyed physics object that subscribes OnEvent directly to
 * OnComponentDestroyed, so the object's destruction fires OnEventAction, at most once per frame.
 */
using PoolPhysics.Components;


namespace Assets.Scripts.ActionPool.PhysicsEvents.Facades
{
    public class OnDestroyedFacade : AbstractFacade<IOnDestroyed>
    {
        protected override void Register()
        {
            if (Component != null)
            {
                Component.OnComponentDestroyed += OnEvent;
            }
        }

        protected override void UnRegister()
        {
            if (Component != null)
            {
                Component.OnComponentDestroyed -= OnEvent;
            }
        }
    }
}
