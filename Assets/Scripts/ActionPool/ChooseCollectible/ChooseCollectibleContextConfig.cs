/*
 * Registers the choose-collectible signals with StrangeIoC: MapBindings binds five signals as
 * cross-context singletons, then maps three of them to the commands they trigger.
 */
using Assets.Scripts.Billiards.App.Analytics.Signals;
using Assets.Scripts.Billiards.App.Context;
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.command.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;

namespace Assets.Scripts.ActionPool.ChooseCollectible
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class ChooseCollectibleContextConfig : AbstractContextConfigurator
    {
        public override void MapBindings(MVCSContext context)
        {
            BindSignals(context.injectionBinder);
            InjectModels(context.injectionBinder);
            MapCommands(context.commandBinder);
        }

        private void BindSignals(ICrossContextInjectionBinder injectionBinder)
        {
            // ToSingleton makes every injection of a signal from this binder share one instance,
            // and CrossContext exposes that binding to other contexts, so a dispatch in one place
            // reaches listeners elsewhere.
            injectionBinder.Bind<ShowChooseCollectibleSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowChooseAvatarViewSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AnalyticsShowShopSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<StopNotEnoughCurrencyAnimationSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SwitchTabSignal>().ToSingleton().CrossContext();
        }
        private void InjectModels(ICrossContextInjectionBinder injectionBinder)
        {
        }

        private void MapCommands(ICommandBinder commandBinder)
        {
            // SwitchTabSignal and StopNotEnoughCurrencyAnimationSignal get no command; components
            // listen to them directly. In StrangeIoC, values dispatched with a signal are injected
            // by type into the command bound to it.
            commandBinder.Bind<ShowChooseCollectibleSignal>().To<OpenChooseCollectibleCommand>();
            commandBinder.Bind<ShowChooseAvatarViewSignal>().To<OpenChooseAvatarViewCommand>();
            commandBinder.Bind<AnalyticsShowShopSignal>().To<Analytics.Commands.AnalyticsShowShopCommand>();

        }
    }
}
