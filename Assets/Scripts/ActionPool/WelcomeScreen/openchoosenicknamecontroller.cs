/*
 * Makes a button open the nickname chooser: each click plays the click sound and then dispatches
 * OpenChooseNicknameSignal, leaving the actual opening to the listeners of that signal.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.WelcomeScreen
{
    public class OpenChooseNicknameController : StrangeBehaviour
    {
        // Signals
        [Inject] public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { set; get; }
        [Inject] public OpenChooseNicknameSignal OpenChooseNicknameSignal { get; set; }

        [SerializeField] private Button button;

        protected override void Start()
        {
            base.Start();
            button.onClick.AddListener(OnButtonPressed);
        }

        /// <summary>
        /// Removing the listener here keeps the button from calling into this component after it is
        /// destroyed.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            button.onClick.RemoveListener(OnButtonPressed);
        }

        private void OnButtonPressed()
        {
            PlayButtonClickSoundSignal.Dispatch();
            OpenChooseNicknameSignal.Dispatch();
        }
    }
}
