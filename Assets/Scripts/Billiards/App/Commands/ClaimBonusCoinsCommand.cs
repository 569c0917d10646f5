/*
 * Forwards a coin bonus claim to BonusService.ClaimCoins and does nothing else itself.
 */
using Assets.Scripts.Billiards.App.Services;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class ClaimBonusCoinsCommand : Command
    {
        [Inject]
        public BonusService BonusService { get; set; }

        public override void Execute()
        {
            BonusService.ClaimCoins();
        }
    }
}
