/*
 * A StrangeIoC command with analytics events and service, tournament progress, config, table
 * connection and app state injected before Execute runs. Execute takes no arguments, so these are
 * its only inputs.
 */
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.ActionPool.Analytics.Helper;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.Analytics.Commands
{
    public class TournamentProgressCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public TournamentProgress TournamentProgress { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        public override void Execute()
        {
        }
    }
}
