/*
 * Re-sends the injected PowerUpUsedVO on PowerUpUsedSignal, which NewPowerUpButton listens to for
 * cost text and analytics.
 */
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp.Commands
{
    public class ApplyPowerUpEffectCommand : Command {
        [Inject]
        public PowerUpUsedVO PowerUpUsedVO { get; set; }

        [Inject]
        public PowerUpUsedSignal PowerUpUsedSignal { get; set; }

        public override void Execute()
        {
            this.PowerUpUsedSignal.Dispatch(this.PowerUpUsedVO);
        }
    }
}
