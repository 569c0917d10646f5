/*
 * Instantiates Prefab at this object's position plus AddToPosition, with no rotation, each time
 * the IFacade on this object raises its event.
 */
using Assets.Scripts.ActionPool.PhysicsEvents.Facades;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.ActionPool.PhysicsEvents.Actions
{
    [RequireComponent(typeof(IFacade))]
    public class CreateObjectActionPhysics : StrangeBehaviour
    {
        [SerializeField]
        private GameObject Prefab;

        [SerializeField]
        private Vector3 AddToPosition;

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
            // Guarded because Facade is only set in Start, which may not have run.
            if (Facade != null) Facade.OnEventAction -= CreateOnCollision;
        }
        
        private void CreateOnCollision()
        {
            Instantiate(Prefab, transform.position + AddToPosition, Quaternion.identity);
        }
    }
}
