/*
 * Opens the ticket screen the same way as the suitcase screen, but only once and only when
 * allowed. It checks feature availability, the model's shown-once flag and whether the data is
 * showable.
 */
namespace Assets.Scripts.Billiards.Modules.DailyBonus.Commands
{
    using Assets.Scripts.Billiards.App.Models;
    using Assets.Scripts.Billiards.App.WindowManager;
    using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
    using Assets.Scripts.Common.Helpers;
    using strange.extensions.command.impl;
    using strange.extensions.injector.api;
    using UnityEngine;

    public class ShowDailyBonusTicketScreenCommand : Command
    {
        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public FeaturesAvailabilityModel FeaturesAvailabilityModel { get; set; }

        [Inject]
        public DailyBonusModel DailyBonusModel { get; set; }

        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        public override void Execute()
        {
            // HasDataToShow becomes true only after a complete bonus reply has been parsed. Before
            // that, or if the feature is off, nothing is built.
            if (!FeaturesAvailabilityModel.IsFeatureAvailable (FeatureType.PROGRESSIVE_BONUS) ||
                DailyBonusModel.WindowAlreadyShown || !DailyBonusModel.HasDataToShow) {
                return;
            }

            GameObject suitcaseScreen = GameObjectHelper.InstantiateWithSubPrefabs (Resources.Load ("Prefabs/DailyBonus/DailyBonusTicketScreen") as GameObject, Injector);
            var screenContent = new WindowContentVO (suitcaseScreen, true, Window.OTHER, true);
            ShowWindowSignal.Dispatch (screenContent);

            // The flag is set after the dispatch, and later executions return early because of it.
            // No code in these files sets it back to false.
            DailyBonusModel.WindowAlreadyShown = true;
        }
    }
}
