/*
 * Adds cup-mode reporting to the table context. Ball elimination, turn start and ball position
 * updates each also run RaportGameplayStatusUpdateCommand, registered through the base
 * configurator's AddComandBinding helper.
 */
using Assets.Scripts.Billiards.App.Context;
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Commands;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using strange.extensions.context.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Context
{

    public class CupConfigurator : AbstractContextConfigurator
    {

        public override void MapBindings(MVCSContext context)
        {
            AddComandBinding<BallEliminatedSignal, RaportGameplayStatusUpdateCommand>(context);
            AddComandBinding<StartTurnSignal, RaportGameplayStatusUpdateCommand>(context);
            AddComandBinding<BallsPositionSignal, RaportGameplayStatusUpdateCommand>(context);
        }
    }
}
