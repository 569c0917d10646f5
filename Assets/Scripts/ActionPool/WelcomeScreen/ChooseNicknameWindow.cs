/*
 * Onboarding window where the player picks a nickname. While the player types, any character that
 * is not a letter or digit is replaced with '?'. On submit, the text must be at least two
 * characters long and contain only ASCII letters and digits. A valid name is stored in the model
 * and sent to the player service. The window then closes and the onboarding check runs again. An
 * invalid name resets the field to a default name and shows a warning. Editing the text hides the
 * warning again.
 */
using System;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.WelcomeScreen
{
    public class ChooseNicknameWindow : StrangeBehaviour
    {
        [SerializeField]
        private InputField NickNameInputField;
        [SerializeField]
        private GameObject WrongNickInfo;

        [Inject]
        public CloseAllWindowsSignal CloseAllWindowsSignal { get; set; }

        [Inject]
        public CheckForUncompletedWelcomeActionsSignal CheckForUncompletedWelcomeActionsSignal { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public IPlayerService PlayerService { get; set; }

        [Inject]
        public ShowFirstAvatarSelectWindowSignal ShowFirstAvatarSelectWindowSignal { get; set; }

        [Inject]
        public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { get; set; }

        protected override void Start()
        {
            base.Start();

            NickNameInputField.ActivateInputField();
            // The handler replaces characters as they are typed. Letters outside ASCII still get
            // through here and are rejected only on submit.
            NickNameInputField.onValidateInput += delegate (string input, int charIndex, char addedChar) {return ValidateInputField(addedChar);};
        }

        /// <summary>
        /// The model is updated before SetSocialInfo reads the nickname back from it. The check
        /// signal then sees a non-empty nickname and moves on to the next onboarding step.
        /// </summary>
        public void SubmitNickname()
        {       
            if (IsNicknameValid())
            {
                PlayerGamestateModel.PlayerSocialModel.Nickname = NickNameInputField.text;
                CloseAllWindowsSignal.Dispatch();
                PlayerService.SetSocialInfo(PlayerGamestateModel.PlayerSocialModel.Nickname);
                this.CheckForUncompletedWelcomeActionsSignal.Dispatch();
                PlayButtonClickSoundSignal.Dispatch();
            }else
            {
                NickNameInputField.text = "Cuemaster";
                WrongNickInfo.SetActive(true);
            }
        }

        /// <summary>
        /// Example: "ab" passes, "a" fails on length, and an empty string skips the loop and fails
        /// on length. A typed "é" fails the character test, as does a '?' left by the input filter.
        /// </summary>
        private bool IsNicknameValid()
        {
            foreach (char c in NickNameInputField.text)
            {
                if (IsCharValid(c) == false)
                {
                    return false;
                }
            }

            if (NickNameInputField.text.Length < 2)
            {
                return false;
            }

            return true;
        }

        private bool IsCharValid(char c)
        {
            if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || Char.IsDigit(c))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Typing again after a rejected submit hides the warning.
        /// </summary>
        public void OnInputChange(string s)
        {
            if (WrongNickInfo.activeSelf)
            {
                WrongNickInfo.SetActive(false);
            }     
        }

        /// <summary>
        /// Char.IsLetterOrDigit accepts Unicode letters and digits, which is a wider set than
        /// IsCharValid accepts on submit.
        /// </summary>
        public char ValidateInputField(char toValidate)
        {
            if (!Char.IsLetterOrDigit(toValidate))
            {
                toValidate = '?';
            }
            return toValidate;
        }
    }
}
