using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    /// <summary>
    /// The shot was taken, so neither turn timer may run out while the balls move.
    /// </summary>
    public class MultiplayerAfterShootCommand : Command
    {
        [Inject("PlayerAvatarModel")]
        public PlayerInformationModel PlayerAvatarModel { get; set; }

        [Inject("OpponentAvatarModel")]
        public PlayerInformationModel OpponentAvatarModel { get; set; }

        public override void Execute()
        {
            PlayerAvatarModel.TurnTimeLeft.Value = 0;
            OpponentAvatarModel.TurnTimeLeft.Value = 0;
        }
    }
}
