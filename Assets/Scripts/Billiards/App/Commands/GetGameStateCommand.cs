/*
 * Asks IPlayerService to load the player's game state; the command does no other work of its own.
 */
using Assets.Scripts.Billiards.App.Services.Player;
using UnityEngine;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class GetGameStateCommand : Command
    {
        [Inject]
        public IPlayerService PlayerService { get; set; }

        public override void Execute()
        {
            PlayerService.LoadGamestate();
        }
    }
}
