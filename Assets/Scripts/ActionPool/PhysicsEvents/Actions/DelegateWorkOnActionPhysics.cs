/*
 * Passes each event from the IFacade on this object to every listed AbstractWorker.
 */
using Assets.Scripts.ActionPool.PhysicsEvents.Facades;
using Assets.Scripts.Common.Helpers;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.ActionPool.PhysicsEvents.Actions
{
    [RequireComponent(typeof(IFacade))]
    internal class DelegateWorkOnActionPhysics : StrangeBehaviour
    {
        [SerializeField]
        private List<AbstractWorker> workers;

        private IFacade Facade;

        protected override void Start()
        {
            base.Start();
            Facade = GetComponent<IFacade>();
            Facade.OnEventAction += DelegateWork;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Facade.OnEventAction -= DelegateWork;
        }

        /// <summary>
        /// Workers run in list order, so a sound and an animation worker in the list fire on the
        /// same event.
        /// </summary>
        private void DelegateWork()
        {
            foreach (var worker in workers)
            {
                worker.DoWork();
            }
        }
    }
}
