/*
 * Turns a button on the same GameObject into a trigger for a serialized app-state transition. The
 * listener is added in Start and removed in OnDestroy.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public class ChangeStateController : StrangeBehaviour
    {
        public AppTransitions appTransitions;

        [Inject]
        public AppStateModel AppStateModel
        {
            get;
            set;
        }

        private Button button;
        private Image image;

        protected override void Start()
        {
            base.Start();

            button = GetComponent<Button>();
            image = GetComponent<Image>();

            // Without a Button on the same object, the component does nothing.
            if(button)
            {
                button.onClick.AddListener(onButtonPressed);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (button)
            {
                button.onClick.RemoveListener(onButtonPressed);
            }
        }

        private void onButtonPressed()
        {
            // Disabling the Button component blocks further presses, so the transition is
            // requested once; nothing shown here turns it back on.
            button.enabled = false;
            AppStateModel.FSM.ChangeState(appTransitions);
        }
    }
}
