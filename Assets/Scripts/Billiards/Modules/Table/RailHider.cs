/*
 * When a pooled instance restarts, moves its object far aside if the screen ratio exceeds 1.61 or
 * the app is in the tutorial state.
 */
namespace Assets.Scripts.Billiards.Modules.Table
{
    using Assets.Scripts.Billiards.App.Models;
    using Assets.Scripts.Common.Helpers;
    using UnityEngine;

    public class RailHider : StrangeBehaviour, IPoolableBehaviour
    {
        [Inject]
        public ScreenDataModel ScreenDataModel { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        public void OnReturnToPool()
        {
        }

        public void StartAfterPool()
        {
            if (ScreenDataModel.Ratio > 1.61f || AppStateModel.FSM.CurrentState == AppStates.TUTORIAL)
            {
                // A local x of 10000 moves the rails far from their spot, and OnReturnToPool does
                // not move them back.
                this.gameObject.transform.localPosition = new Vector3(10000, 0, 0);
            }
        }
    }
}
