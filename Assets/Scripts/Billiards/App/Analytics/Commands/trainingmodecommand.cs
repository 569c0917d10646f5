/*
 * A StrangeIoC command that is given the analytics events and service, plus an FSMStateChangedArgs
 * for app states and transitions, by injection before Execute. Execute takes no arguments beyond
 * these.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Handler;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Analytics.Commands
{
    public class TrainingModeCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public FSMStateChangedArgs<AppStates, AppTransitions> FSMStateChanged { get; set; }

        public override void Execute()
        {
        }
    }
}
