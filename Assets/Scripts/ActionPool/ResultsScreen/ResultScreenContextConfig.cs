/*
 * Registers the results screen's bindings on an MVCS context. It binds signals first, then models,
 * then commands. Only the signal step binds anything: it makes RefreshResultButtonsSignal
 * available across contexts. The model and command steps are empty.
 */
using Assets.Scripts.Billiards.App.Context;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;

namespace Assets.Scripts.ActionPool.ResultsScreen
{
    public class ResultScreenContextConfig : AbstractContextConfigurator
    {
        public override void MapBindings(MVCSContext context)
        {
            this.BindSignals(context.injectionBinder);
            this.InjectModels(context.injectionBinder);
            this.MapCommands(context.commandBinder);
        }

        private void BindSignals(ICrossContextInjectionBinder injectionBinder)
        {
            // ToSingleton gives every injection point the same signal instance. CrossContext makes
            // that instance visible to the other contexts as well.
            injectionBinder.Bind<RefreshResultButtonsSignal>().ToSingleton().CrossContext();
        }

        private void InjectModels(ICrossContextInjectionBinder injectionBinder)
        {
        }

        private void MapCommands(ICommandBinder commandBinder)
        {
        }
    }
}
