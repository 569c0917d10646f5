using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    /// <summary>
    /// The server closed the previous turn: input stays locked until the next turn gives it back.
    /// </summary>
    public class EndTurnCommand : Command
    {
        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }

        public override void Execute()
        {
            InputEnabledModel.IsEnabled = false;
        }
    }
}
