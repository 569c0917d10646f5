using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    /// <summary>
    /// Windows left open would hide the table, so they close when the local player's turn starts.
    /// </summary>
    public class CloseAllWindowsOnMyTurnCommand : Command
    {
        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public CloseAllWindowsSignal CloseAllWindows { get; set; }

        public override void Execute()
        {
            if (TableModel.IsMyTurn())
            {
                CloseAllWindows.Dispatch();
            }
        }
    }
}
