/*
 * Sends the injected strike parameter string to the table service unchanged, with no parsing or
 * checks.
 */
using Assets.Scripts.Billiards.Modules.Table.Services;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class SendShootCommand : Command
    {
        [Inject]
        public TableService TableService { get; set; }

        [Inject]
        public string StrikeParams { get; set; }

        public override void Execute()
        {
            TableService.SendShoot(StrikeParams);
        }
    }
}
