/*
 * Tells the table service that a timeout happened; no local state is changed here.
 */
using Assets.Scripts.Billiards.Modules.Table.Services;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class TimeoutCommand : Command
    {
        [Inject]
        public TableService TableService { get; set; }

        public override void Execute()
        {
            TableService.SendTimeout();
        }
    }
}
