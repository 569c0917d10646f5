/*
 * Handles the welcome message's close button: a click plays the click sound and closes every open
 * window. It then records that the welcome message was shown, both in the extras service and in
 * the player's extras model, and asks for the next uncompleted welcome action. The click listener
 * is attached in Start and detached in OnDestroy.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.WelcomeScreen
{
    public class CloseWelcomeMessageController : StrangeBehaviour
    {
        // Models
        [Inject] public PlayerGamestateModel PlayerGamestateModel { set; get; }
        
        // Signals
        [Inject] public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { set; get; }
        [Inject] public CheckForUncompletedWelcomeActionsSignal CheckForUncompletedWelcomeActionsSignal { get; set; }
        [Inject] public CloseAllWindowsSignal CloseAllWindowsSignal { set; get; }

        // Services
        [Inject] public ExtrasService ExtrasService { set; get; }

        [SerializeField] private Button button;

        protected override void Start()
        {
            base.Start();
            button.onClick.AddListener(OnButtonPressed);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            button.onClick.RemoveListener(OnButtonPressed);
        }

        /// <summary>
        /// The shown flag is written before CheckForUncompletedWelcomeActionsSignal is dispatched,
        /// so listeners of that signal already see the message as shown.
        /// </summary>
        private void OnButtonPressed()
        {
            PlayButtonClickSoundSignal.Dispatch();
            CloseAllWindowsSignal.Dispatch();
            ExtrasService.SetKey("didShowWelcomeMessage", true);
            PlayerGamestateModel.ExtrasModel.DidShowWelcomeMessage = true;
            CheckForUncompletedWelcomeActionsSignal.Dispatch();
        }
    }
}
