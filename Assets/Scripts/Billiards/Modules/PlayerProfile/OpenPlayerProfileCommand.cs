/*
 * Opens the profile window for the injected user and tab. It activates the profile object, has its
 * content prepare for loading, and gives the model controller both the local player's ID and the
 * target ID plus the tab. It then shows the object as a window, lets each NotForMyPlayer react to
 * whose profile is open, and finally requests profile loads.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services.Achievements;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Achievements;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers;
using JetBrains.Annotations;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile
{
    public class OpenPlayerProfileCommand : Command
    {
        [Inject]
        [UsedImplicitly]
        public int UserID { get; set; }

        [Inject]
        [UsedImplicitly]
        public PROFIL_TAB_TYPE Card { get; set; }

        [Inject]
        [UsedImplicitly]
        public IPlayerService PlayerService { get; set; }

        [Inject]
        [UsedImplicitly]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        [Inject]
        [UsedImplicitly]
        public PlayerGamestateModel playerGamestateModel { get; set; }

        [Inject]
        [UsedImplicitly]
        public AppStateModel StateModel { get; set; }

        [Inject("PlayerProfile")]
        [UsedImplicitly]
        public GameObject playerProfileObject { get; set; }

        public override void Execute()
        {
            playerProfileObject.SetActive(true);
            playerProfileObject.GetComponentInChildren<PlayerProfileChangeContent>().PrepareLoading();
            playerProfileObject.GetComponentInChildren<PlayerProfileModelController>().SetUsersID(playerGamestateModel.PlayerSocialModel.ID, UserID, Card);
            ShowWindowSignal.Dispatch(new WindowContentVO(playerProfileObject, true, Window.PLAYER_PROFILE));
            // includeInactive is true, so components on hidden children are also told which
            // profile opened.
            foreach (NotForMyPlayer notForMyPlayer in playerProfileObject.GetComponentsInChildren<NotForMyPlayer>(true))
            {
                notForMyPlayer.OnOpenProfile(UserID, playerGamestateModel.PlayerSocialModel.ID);
            }

            // The local player's profile is always requested; a second request for the target is
            // made only when it is someone else, so viewing your own profile loads it once.
            PlayerService.LoadPlayerProfile(playerGamestateModel.PlayerSocialModel.ID);
            if (UserID != playerGamestateModel.PlayerSocialModel.ID)
            {
                PlayerService.LoadPlayerProfile(UserID);
            }
        }
    }
}
