/*
 * Copies the interactable flag from the injected ButtonStateVO into
 * AndroidBackButtonStateModel.IsActive, so the model mirrors whether the Android back button
 * should be active.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class SetAndroidBackButtonStateCommand : Command
    {
        [Inject]
        public ButtonStateVO ButtonStateVO { get; set; }

        [Inject]
        public AndroidBackButtonStateModel AndroidBackButtonStateModel { get; set; }

        public override void Execute()
        {
            AndroidBackButtonStateModel.IsActive = ButtonStateVO.interactable;
        }
    }
}
