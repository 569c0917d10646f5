/*
 * Execute wraps the injected MessageParams string in a JSON object and queries it for a "status"
 * field. The analytics events and service, coroutine runner and bonus config are filled by
 * injection before Execute runs.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Handler;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Common.Helpers.BackendTime;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.Analytics
{
    public class HalfHourBonusCollectedCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public string MessageParams { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public ICoroutineRunner RoutineRunner { get; set; }

        [Inject]
        public BonusConfigModel BonusConfigModel { get; set; }

        public override void Execute()
        {
            JSON parameters = new JSON(MessageParams);
            parameters.HasField("status");
        }
    }
}
