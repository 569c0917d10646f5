/*
 * Watches app state changes and loads the lobby scene prefab once the app enters the lobby,
 * cup-select or either matching state, or returns to the default state. This only happens when the
 * previous state was neither the default one nor CONNECTING_TO_TABLE. The handler unsubscribes
 * itself before building the scene, so each instance builds at most one lobby. It also
 * unsubscribes on destroy.
 */
namespace Assets.Scripts.Billiards.Modules.Table
{
    using Assets.Scripts.Billiards.App.Models;
    using Assets.Scripts.Common.Helpers;
    using UnityEngine;

    public class SharedTableController : StrangeBehaviour
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        protected override void Start()
        {
            base.Start();
            AppStateModel.FSM.StateChanged += onStateChanged;
        }

        protected override void OnDestroy()
        {
            AppStateModel.FSM.StateChanged -= onStateChanged;
            base.OnDestroy();
        }

        private void onStateChanged(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
        {
            if (e.CurrentState == AppStates.MAIN_LOBBY ||
                e.CurrentState == AppStates.CUP_TABLE_SELECT ||
                e.CurrentState == AppStates.MATCHING_PLAYERS ||
                e.CurrentState == AppStates.MATCHING_CUP_PLAYERS ||
                e.CurrentState == default(AppStates))
            {
                // Entering those states from the default state or from CONNECTING_TO_TABLE is
                // ignored and keeps the subscription alive.
                if (e.PreviousState != default(AppStates) && e.PreviousState != AppStates.CONNECTING_TO_TABLE)
                {
                    AppStateModel.FSM.StateChanged -= onStateChanged;
                    CreateNewLobbyScene();
                }
            }
        }

        private void CreateNewLobbyScene()
        {
            GameObject obj = Instantiate(Resources.Load<GameObject>("Prefabs/Lobby/LobbyScene"));
            obj.transform.localPosition = new Vector3(0, 0, 0);
            // The new instance gets its bindings before its transition cameras are turned off.
            obj.BindInstances();
            obj.GetComponentInChildren<Assets.Scripts.Billiards.App.SceneAnimationManager.AnimationBetweenScene>().DisableCameras();
        }
    }
}
