/*
 * Bridges one physics object's events to a settable OnEventAction callback. On table start, and
 * again on reset, it reads the ID from the ISetID on setIdObject and asks PhysicsEngine for the
 * matching object of the type parameter. It then lets the subclass attach its handlers in
 * Register. Subclasses route their events into OnEvent, which fires the callback at most once per
 * frame and is re-armed in LateUpdate.
 */
using System;
using Assets.Scripts.ActionPool.PhysicsEvents.Facades;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.ActionPool.Helpers;
using Assets.Scripts.Common.Helpers;
using strange.extensions.dispatcher.eventdispatcher.impl;
using UnityEngine;


namespace Assets.Scripts.ActionPool.PhysicsEvents
{
    public class AbstractFacade<Type> : StrangeBehaviour, IFacade where Type : class
    {
        [SerializeField]
        private GameObject setIdObject;

        protected Type Component;

        /// <summary>
        /// True while OnEvent may still fire in this frame. It is cleared after firing and set
        /// again in LateUpdate, so three collisions in one frame call OnEventAction only once.
        /// </summary>
        private bool IsNextFrame = true;

        [Inject]
        public TableStartSignal TableStartSignal { get; set; }

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject]
        public ResetSignal Reset { get; set; }

        public Action OnEventAction { get; set; }

        protected override void Start()
        {
            base.Start();
            TableStartSignal.AddListener(OnTableStart);
            Reset.AddListener(OnReset);
        }

        protected virtual void Register() {}

        protected virtual void UnRegister() {}

        protected override void OnDestroy()
        {
            base.OnDestroy();
            TableStartSignal.RemoveListener(OnTableStart);
            Reset.RemoveListener(OnReset);
            UnRegister();
        }

        /// <summary>
        /// Detaches the handlers from the old component before it is resolved again, so handlers on
        /// the old component do not stay attached after a reset.
        /// </summary>
        private void OnReset()
        {
            UnRegister();
            OnTableStart();
        }

        private void OnTableStart()
        {
            var idObject = setIdObject.GetComponent<ISetID>();
            Component = PhysicsEngine.GetPhysicsObject<Type>(idObject.ID);

            if (Component != null)
            {
                Register();
            }
            else
            {
                Debug.LogWarning("AbstractFacade in " + gameObject.name, this);
            }
        }

        public void LateUpdate()
        {
            IsNextFrame = true;
        }

        protected void OnEvent()
        {
            if (IsNextFrame)
            {
                if (OnEventAction != null)
                {
                    OnEventAction();
                }

                IsNextFrame = false;
            }
        }
    }
}
