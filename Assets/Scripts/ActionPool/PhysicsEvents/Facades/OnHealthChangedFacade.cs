/*
 * Facade over an IHealthChangeable physics object that keeps the latest health in HitPoints and
 * fires OnEventAction on each change, at most once per frame.
 */
using ActionPoolPhysics.Components.Interfaces;
using Assets.Scripts.Billiards.Modules.Table.Signals;


namespace Assets.Scripts.ActionPool.PhysicsEvents.Facades
{
    public class OnHealthChangedFacade : AbstractFacade<IHealthChangeable>
    {
        [Inject]
        public UpdateBoardSignal UpdateBoardSignal { get; set; }

        public uint HitPoints { get; private set; }

        protected override void Register()
        {
            if (Component != null)
            {
                // Copies the current health before subscribing. HitPoints is then correct at once,
                // and OnEventAction fires on registration as well as on later changes.
                OnHealthCahnged(Component.Health);
                Component.OnHealthChanged += OnHealthCahnged;
            }
        }

        protected override void UnRegister()
        {
            if (Component != null)
            {
                Component.OnHealthChanged -= OnHealthCahnged;
            }
        }

        private void OnHealthCahnged(uint hitPoints)
        {
            HitPoints = hitPoints;
            OnEvent();
        }
    }
}
