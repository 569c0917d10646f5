/*
 * Plays ParticleSystem each time the IFacade on this object raises its event.
 */
using Assets.Scripts.ActionPool.PhysicsEvents.Facades;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.ActionPool.PhysicsEvents.Actions
{
    [RequireComponent(typeof(IFacade))]
    public class EmmitParticleActionPhysics : StrangeBehaviour
    {
        [SerializeField]
        private ParticleSystem ParticleSystem;

        private IFacade Facade;

        protected override void Start()
        {
            base.Start();
            Facade = GetComponent<IFacade>();
            Facade.OnEventAction += CreateOnCollision;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Facade.OnEventAction -= CreateOnCollision;
        }

        private void CreateOnCollision()
        {
            // Plays it again on every event.
            ParticleSystem.Play();
        }
    }
}
