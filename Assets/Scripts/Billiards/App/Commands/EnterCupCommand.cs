/*
 * Subscribes the player to a tournament by passing the social model's nickname, avatar URL and
 * country to IPlayerService, together with the current stake.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services.Player;
using UnityEngine;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class EnterCupCommand : Command
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public IPlayerService PlayerService { get; set; }

        public override void Execute()
        {
            // AppStateModel.CurrentStake is passed for both of the last two arguments.
            PlayerService.SubscribeToTournament(
                    PlayerGamestateModel.PlayerSocialModel.Nickname, 
                    PlayerGamestateModel.PlayerSocialModel.AvatarURL,
                    PlayerGamestateModel.PlayerSocialModel.Country, 
                    AppStateModel.CurrentStake, 
                    AppStateModel.CurrentStake);
        }
    }
}
