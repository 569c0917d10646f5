/*
 * Loads the suitcase prefab from Resources and builds it, together with its sub-prefabs, through
 * the injector. It then hands the result to the window manager through ShowWindowSignal. Unlike
 * the ticket screen command, it runs no availability or shown-once checks.
 */
namespace Assets.Scripts.Billiards.Modules.DailyBonus.Commands
{
    using Assets.Scripts.Billiards.App.WindowManager;
    using Assets.Scripts.Common.Helpers;
    using strange.extensions.command.impl;
    using strange.extensions.injector.api;
    using UnityEngine;

    public class ShowDailyBonusSuitcaseScreenCommand : Command
    {
        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        public override void Execute()
        {
            GameObject suitcaseScreen = GameObjectHelper.InstantiateWithSubPrefabs(Resources.Load("Prefabs/DailyBonus/DailyBonusSuitcaseScreen") as GameObject, Injector);
            var screenContent = new WindowContentVO(suitcaseScreen, true, Window.OTHER, true);
            ShowWindowSignal.Dispatch(screenContent);
        }
    }
}
