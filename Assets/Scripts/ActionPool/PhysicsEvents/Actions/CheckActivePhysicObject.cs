/*
 * Keeps this GameObject active only while the physics engine still has the element whose ID is
 * carried by setIdObject's ISetID. The check runs on every board update.
 */
using Assets.Scripts.ActionPool.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.ActionPool.PhysicsEvents.Actions
{
    public class CheckActivePhysicObject : StrangeBehaviour
    {
        [Inject]
        public UpdateBoardSignal UpdateBoardSignal { get; set; }

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [SerializeField]
        private GameObject setIdObject;

        protected override void Start()
        {
            base.Start();
            UpdateBoardSignal.AddListener(UpdateActive);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The listener is removed only on destroy, not on deactivation, so an object hidden
            // here is shown again once its element exists.
            UpdateBoardSignal.RemoveListener(UpdateActive);
        }

        void UpdateActive(JSON json)
        {
            var item = setIdObject.GetComponent<ISetID>();
            var exists = PhysicsEngine.HasElement(item.ID);
            gameObject.SetActive(exists);
        }
    }
}
