using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    /// <summary>
    /// Starts the turn timer of the side whose turn it is, with the time the server says is left,
    /// and stops the other side's; input is locked while the opponent plays.
    /// </summary>
    public class CheckIsMyTurnCommand : Command
    {
        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }

        [Inject("PlayerAvatarModel")]
        public PlayerInformationModel PlayerAvatarModel { get; set; }

        [Inject("OpponentAvatarModel")]
        public PlayerInformationModel OpponentAvatarModel { get; set; }

        public override void Execute()
        {
            bool isMyTurn = TableModel.IsMyTurn();

            // Milliseconds of the turn already used on the server.
            long used = TableModel.ServerCurrentTime - TableModel.LastMoveStartTime;
            long timeLeft = System.Math.Max(0, TableModel.TableConfig.Value.TurnMiliseconds - used);
            (isMyTurn ? OpponentAvatarModel : PlayerAvatarModel).TurnTimeLeft.Value = 0;
            (isMyTurn ? PlayerAvatarModel : OpponentAvatarModel).TurnTimeLeft.Value = timeLeft;

            if (!isMyTurn)
            {
                InputEnabledModel.IsEnabled = false;
            }
        }
    }
}
