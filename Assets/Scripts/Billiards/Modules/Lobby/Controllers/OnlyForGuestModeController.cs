/*
 * Keeps its GameObject active only while the logged-in type is GUEST, and checks again whenever
 * LoginModel's login type changes.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Controllers
{
    public class OnlyForGuestModeController : StrangeBehaviour
    {
        [Inject]
        public LoginModel LoginModel { get; set; }

        protected override void Start()
        {
            base.Start();

            LoginModel.LoginType.ValueChanged += UpdateState;

            // Called once directly, so the initial state is applied without waiting for a change.
            UpdateState();
        }

        protected override void OnDestroy()
        {
            // Unsubscribes so that the model does not call back into a destroyed object.
            LoginModel.LoginType.ValueChanged -= UpdateState;
            base.OnDestroy();
        }

        private void UpdateState()
        {
            if (LoginModel.LoginType.Value != LoginTypes.GUEST)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
    }

}
