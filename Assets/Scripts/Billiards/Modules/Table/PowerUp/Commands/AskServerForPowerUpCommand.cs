/*
 * Asks the server to use a power-up by passing the VO's PowerUpId to TableService. The player ID
 * in the VO is not sent.
 */
using Assets.Scripts.Billiards.Modules.Table.Commands;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp.Commands
{
    public class AskServerForPowerUpCommand : Command
    {
        [Inject]
        public PowerUpUsedVO PowerUpUsedVO { get; set; }

        [Inject]
        public TableService TableService { get; set; }

        public override void Execute()
        {
            this.TableService.SendUsePowerUp(this.PowerUpUsedVO.PowerUpId);
        }
    }
}
