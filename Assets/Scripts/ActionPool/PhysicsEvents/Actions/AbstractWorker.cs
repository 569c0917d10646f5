/*
 * Base for workers whose DoWork is called by a delegating component such as
 * DelegateWorkOnActionPhysics.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.PhysicsEvents.Actions
{
    public abstract class AbstractWorker : StrangeBehaviour
    {
        public abstract void DoWork();
    }
}
