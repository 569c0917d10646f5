/*
 * Plays the named clip on a legacy Animation component each time the IFacade on this object raises
 * its event.
 */
using Assets.Scripts.ActionPool.PhysicsEvents.Facades;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.ActionPool.PhysicsEvents.Actions
{
    [RequireComponent(typeof(IFacade))]
    internal class PlayAnimationActionPhysics : StrangeBehaviour
    {
        [SerializeField]
        private Animation Animator;

        [SerializeField]
        private string Animation;

        private IFacade Facade;

        protected override void Start()
        {
            base.Start();
            Facade = GetComponent<IFacade>();
            Facade.OnEventAction += AnimateOnCollision;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Facade.OnEventAction -= AnimateOnCollision;
        }
    
        private void AnimateOnCollision()
        {
            // Play by name stops whatever clip was running and starts this one.
            Animator.Play(Animation);
        }
    }
}
