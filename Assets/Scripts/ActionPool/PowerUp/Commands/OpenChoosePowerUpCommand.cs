/*
 * Opens the power-up choice window from a pooled instance and logs the opening to analytics. The
 * prefab is loaded from Resources and its pool is fetched from PoolGlobal. The instance taken from
 * the pool is activated, moved to the scene root and handed to the window manager. It comes with a
 * close callback that returns it to the same pool.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.Events;
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.ActionPool.PowerUp.Model;


namespace Assets.Scripts.ActionPool.PowerUp.Commands
{
    public class OpenChoosePowerUpCommand : Command
    {
        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public PoolGlobal PoolGlobal { get; set; }

        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public ActivePowerupsModel PowerupSlotsModel { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        public override void Execute()
        {
            var prefab = (GameObject)Resources.Load("Prefabs/ActionPool/ChoosePowerUp/ChoosePowerUpWindow");
            var pool = PoolGlobal.GetPool(prefab);
            // The callback reinjects the pooled object with this command's injector.
            var window = pool.GetPooledObject(x => { x.Reinject(Injector); });
            window.SetActive(true);
            window.transform.SetParent(null);
            var content = new WindowContentVO(window, false, Window.OTHER, false, () => pool.ReturnPooledObject(window));
            ShowWindowSignal.Dispatch(content);
            SendPowerOpenEvent();
        }

        private void SendPowerOpenEvent()
        {
            // Reads indexes 0 to 2, so the slots model needs at least three slots. The analytics
            // event gets each slot value as text, plus whether the app is in the playing state.
            string slot1 = PowerupSlotsModel.Slots[0].Value.ToString();
            string slot2 = PowerupSlotsModel.Slots[1].Value.ToString();
            string slot3 = PowerupSlotsModel.Slots[2].Value.ToString();
            bool isInGame = false;

            if (AppStateModel.FSM.CurrentState == AppStates.PLAYING_GAME)
            {
                isInGame = true;
            }

            AnalyticsEvents.SendPowerOpenEvent(slot1, slot2, slot3, isInGame);
        }
    }
}
