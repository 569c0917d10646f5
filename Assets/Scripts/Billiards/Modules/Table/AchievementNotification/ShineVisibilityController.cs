/*
 * Hides its own game object on start when there is more than one pending achievement; with zero or
 * one it stays visible.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.AchievementNotification
{
    public class ShineVisibilityController : StrangeBehaviour
    {
        [Inject]
        public PendingAchievementsModel PendingAchievementsModel { get; set; }
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        protected override void Start()
        {
            base.Start();

            if (PendingAchievementsModel.GetPendingAchievements(false).Count>1)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
