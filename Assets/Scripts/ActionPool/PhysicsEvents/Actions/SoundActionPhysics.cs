/*
 * Plays the sound named SoundName through the injected SoundSystem each time the IFacade on this
 * object raises its event.
 */
using Assets.Scripts.ActionPool.PhysicsEvents.Facades;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.ActionPool.PhysicsEvents.Actions
{
    [RequireComponent(typeof(IFacade))]
    public class SoundActionPhysics : StrangeBehaviour
    {
        [SerializeField]
        private string SoundName;

        private IFacade Facade;

        [Inject]
        public SoundSystem SoundSystem { get; set; }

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
            // Called on every event with the same fixed arguments.
            SoundSystem.PlaySound(SoundName, 1f, 0f, 0f);
        }
    }
}
