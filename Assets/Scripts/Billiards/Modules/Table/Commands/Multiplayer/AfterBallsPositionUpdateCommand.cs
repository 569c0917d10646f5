using Assets.Scripts.Billiards.Modules.Table.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    /// <summary>
    /// The server's ball positions rebuilt the physics board, so the balls, the cue and the table
    /// objects are reset onto it.
    /// </summary>
    public class AfterBallsPositionUpdateCommand : Command
    {
        [Inject]
        public ResetSignal ResetSignal { get; set; }

        public override void Execute()
        {
            ResetSignal.Dispatch();
        }
    }
}
