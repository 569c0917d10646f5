/*
 * Deactivates its own game object at start when the app is in the TRAINING state; it checks only
 * once and ignores later state changes.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Singleplayer
{
    using Assets.Scripts.Billiards.App.Models;
    using Assets.Scripts.Common.Helpers;

    public class DisableInPractice : StrangeBehaviour
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        protected override void Start()
        {
            base.Start();

            if (this.AppStateModel.FSM.CurrentState == AppStates.TRAINING)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
