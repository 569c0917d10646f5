/*
 * Starts training mode when the child button is pressed. It wires the button on Start and unwires
 * it on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public class PracticeController : StrangeBehaviour
    {
        #region Inject Models

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        #endregion

        private Button button;

        protected override void Start()
        {
            base.Start();

            button = GetComponentInChildren<Button>();

            // Unity's object bool check is used here, so a missing button means no listener and no
            // press handling.
            if(button)
            {
                button.onClick.AddListener(OnButtonPressed);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if(button)
            {
                button.onClick.RemoveListener(OnButtonPressed);
            }
        }

        private void OnButtonPressed()
        {
            // The button is disabled before the transition, so further presses do not request
            // BEGIN_TRAINING again.
            button.enabled = false;
            AppStateModel.FSM.ChangeState(AppTransitions.BEGIN_TRAINING);
        }
    }
}
