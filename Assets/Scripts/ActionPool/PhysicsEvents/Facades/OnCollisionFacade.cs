/*
 * Facade over an IOnCollisionStay physics object. Each OnCollisionStay callback goes to OnEvent
 * whatever ball it names, so a ball resting in contact for many frames fires OnEventAction once
 * per frame.
 */
using PoolPhysics.Components;
using PoolPhysics.Components.Balls;


namespace Assets.Scripts.ActionPool.PhysicsEvents.Facades
{
    public class OnCollisionFacade : AbstractFacade<IOnCollisionStay>
    {
        protected override void Register()
        {
            if (Component != null)
            {
                Component.OnCollisionStay += OnCollision;
            }
        }

        protected override void UnRegister()
        {
            if (Component != null)
            {
                Component.OnCollisionStay -= OnCollision;
            }
        }

        private void OnCollision(Ball ball)
        {
            OnEvent();
        }
    }
}
