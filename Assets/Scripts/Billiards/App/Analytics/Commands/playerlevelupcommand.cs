/*
 * Execute makes a single call: it asks the player service to load the profile for the ID held in
 * PlayerGamestateModel.PlayerSocialModel. All other members are supplied by StrangeIoC injection
 * before Execute runs.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Handler;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.Modules.PlayerProfile;

namespace Assets.Scripts.Billiards.App.Analytics.Commands
{
    public class PlayerLevelUpCommand : strange.extensions.command.impl.Command
    {

        /// <summary>
        /// A plain int injected by type, so its value comes from whichever int is bound or passed
        /// for this command when it is created.
        /// </summary>
        [Inject]
        public int LevelsGained { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public LoadedPlayerProfileSignal LoadedPlayerProfileSignal { get; set; }

        [Inject]
        public AppStateModel AppstateModel { get; set; }

        [Inject]
        public IPlayerService PlayerService { get; set; }

        public override void Execute()
        {
            PlayerService.LoadPlayerProfile(PlayerGamestateModel.PlayerSocialModel.ID);
        }

        private void SendAnalyticsEvents(PlayerProfileModel playerProfileModel)
        {
        }
    }
}
