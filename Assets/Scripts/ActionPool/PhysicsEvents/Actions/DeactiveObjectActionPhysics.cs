/*
 * Deactivates ToDelete when the IFacade on this object raises its event.
 */
using Assets.Scripts.ActionPool.PhysicsEvents.Facades;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.ActionPool.PhysicsEvents.Actions
{
    [RequireComponent(typeof(IFacade))]
    public class DeactiveObjectActionPhysics : StrangeBehaviour
    {
        [SerializeField]
        private GameObject ToDelete;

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

        /// <summary>
        /// The zero-delay DOTween call defers SetActive(false) out of the event handler, so the
        /// deactivation happens after the current callback finishes.
        /// </summary>
        private void CreateOnCollision()
        {
            DOVirtual.DelayedCall(0f, () => { ToDelete.SetActive(false); });
        }
    }
}
