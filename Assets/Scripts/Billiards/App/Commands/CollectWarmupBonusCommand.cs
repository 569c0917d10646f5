/*
 * Logs a debug line and then asks BonusService to claim the warmup bonus; the command holds no
 * state or checks of its own.
 */
using Assets.Scripts.Billiards.App.Services;
using UnityEngine;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class CollectWarmupBonusCommand : Command
    {
        [Inject]
        public BonusService BonusService { get; set;}

        public override void Execute()
        {
            Debug.Log(" Collect Warmup Bonus Command");
            BonusService.ClaimWarmupBonus();
        }
    }
}
