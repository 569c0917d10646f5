/*
 * Concrete LoginButton whose clicks dispatch the injected FakeSgsLoginRequestedSignal; Start only
 * defers to the base, so all wiring and state handling are inherited.
 */
using Assets.Scripts.Billiards.App.Services.LoginService;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby.Facebook
{
    public class FakeLoginButton : LoginButton
    {
        [Inject]
        public FakeSgsLoginRequestedSignal FakeLoginRequestedSignal { get; set; }

        protected override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Supplies the signal that the inherited OnClick dispatches.
        /// </summary>
        protected override Signal loginRequestedSignal
        {
            get { return FakeLoginRequestedSignal; }
        }
    }
}
