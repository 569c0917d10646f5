using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services.Player;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    /// <summary>
    /// The opponent changed their profile during the game, so it is loaded again.
    /// </summary>
    public class GetOpponentPlayerProfileCommand : Command
    {
        [Inject]
        public IPlayerService PlayerService { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        public override void Execute()
        {
            PlayerService.LoadPlayerProfile(TableConnectionModel.OpponentUserID);
        }
    }
}
