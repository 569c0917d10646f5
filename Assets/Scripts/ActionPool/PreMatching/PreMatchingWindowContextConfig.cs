/*
 * Registers OpenPreMatchingWindowSignal as a cross-context singleton and binds it to
 * OpenPrematchingWindowCommand. Any context that dispatches the signal then runs the command that
 * opens the pre-matching window.
 */
using Assets.Scripts.ActionPool.PreMatching.Commands;
using Assets.Scripts.ActionPool.PreMatching.Signals;
using Assets.Scripts.Billiards.App.Context;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;


namespace Assets.Scripts.ActionPool.PreMatching
{
    public class PreMatchingWindowContextConfig : AbstractContextConfigurator
    {

        public override void MapBindings(MVCSContext context)
        {
            BindSignals(context.injectionBinder);
            MapCommands(context.commandBinder);
        }

        private void BindSignals(ICrossContextInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<OpenPreMatchingWindowSignal>().ToSingleton().CrossContext();
        }

        private void MapCommands(ICommandBinder commandBinder)
        {
            commandBinder.Bind<OpenPreMatchingWindowSignal>().To<OpenPrematchingWindowCommand>();
        }
    }
}
