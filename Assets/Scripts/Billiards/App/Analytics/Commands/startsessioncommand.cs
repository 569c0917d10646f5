/*
 * Empties ShowedSpecialOffersModel.Promotions when executed, so the record of special offers
 * already shown starts over each time this command runs. The player-info signal and gamestate
 * model are supplied by injection alongside it.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Models;
using strange.extensions.injector.api;

namespace Assets.Scripts.Billiards.App.Analytics.Commands
{
    public class StartSessionCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public PlayerInfoUpdatedSignal PlayerInfoUpdated { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public ShowedSpecialOffersModel ShowedSpecialOffersModel { get; set; }

        public override void Execute()
        {
            ShowedSpecialOffersModel.Promotions.Clear();
        }
    }
}
