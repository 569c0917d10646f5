/*
 * Registers the single-player table's services and commands in the table context. A drag policy
 * and a shared ghost-ball check are bound for injection, and three table signals are tied to
 * commands that run whenever those signals are dispatched.
 */
using Assets.Scripts.Billiards.App.Context;
using Assets.Scripts.Billiards.Modules.Table.Commands.Singleplayer;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.PowerUp;
using Assets.Scripts.Billiards.Modules.Table.PowerUp.Commands;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using strange.extensions.context.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Context
{
    /// <summary>
    /// A table played alone: every ball may be aimed at and moved, and power-ups apply at once.
    /// </summary>
    public class SingleplayerConfigurator : AbstractContextConfigurator
    {
        public override void MapBindings(MVCSContext context)
        {
            context.injectionBinder.Bind<IDragPolicy>().To<SinglePlayerDragPolicy>();
            // ToSingleton makes every injection of IGhostBallWrong in this context share one
            // instance.
            context.injectionBinder.Bind<IGhostBallWrong>().To<GhostBallWrongSinglePlayer>().ToSingleton();

            context.commandBinder.Bind<TableStartSignal>().To<SingleplayerTableStartCommand>();
            context.commandBinder.Bind<SimulationStopSignal>().To<SingleplayerSimulationStopCommand>();
            context.commandBinder.Bind<TryToUsePowerUpSignal>().To<ApplyPowerUpEffectCommand>();
        }
    }
}
