/*
 * Registers the power-up module with the StrangeIoC context. ShowChoosePowerUpSignal,
 * ActivePowerupsModel and PowerUpsConfigModel are bound as cross-context singletons, and the
 * signal is mapped to OpenChoosePowerUpCommand, so dispatching it runs that command.
 */
using Assets.Scripts.ActionPool.PowerUp.Commands;
using Assets.Scripts.ActionPool.PowerUp.Model;
using Assets.Scripts.ActionPool.PowerUp.Signals;
using Assets.Scripts.Billiards.App.Context;
using Assets.Scripts.Billiards.Modules.Table.PowerUp;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;

namespace Assets.Scripts.ActionPool.PowerUp
{
    public class PowerUpContextConfig : AbstractContextConfigurator
    {
        public override void MapBindings(MVCSContext context)
        {
            BindSignals(context.injectionBinder);
            InjectModels(context.injectionBinder);
            MapCommands(context.commandBinder);
        }

        private void BindSignals(ICrossContextInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<ShowChoosePowerUpSignal>().ToSingleton().CrossContext();
            // As a cross-context singleton, every slots manager and every other context that
            // injects it shares the same selection.
            injectionBinder.Bind<ActivePowerupsModel>().ToSingleton().CrossContext();
        }

        private void InjectModels(ICrossContextInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<PowerUpsConfigModel>().ToSingleton().CrossContext();
        }

        private void MapCommands(ICommandBinder commandBinder)
        {
            // Mapped after the signal's binding, so the command fires on the same singleton
            // instance that other classes inject.
            commandBinder.Bind<ShowChoosePowerUpSignal>().To<OpenChoosePowerUpCommand>();
        }

    }
}
