/*
 * A command injected with the app state, pending achievements and two window signals. Its Execute
 * body is empty, so running it changes nothing and dispatches nothing.
 */
using UnityEngine;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Table.Signals;

namespace Assets.Scripts.Billiards.Modules.Lobby.Commands
{
    public class CheckPendingAchievementsCommand : strange.extensions.command.impl.Command
    {
        #region Dependencies

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public PendingAchievementsModel PendingAchievementModel { get; set; }

        [Inject]
        public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

        [Inject]
        public ShowPendingAchievementsScreenSignal ShowPendingAchievementsScreenSignal { get; set; }

        #endregion

        public override void Execute()
        {
        }
    }
}
