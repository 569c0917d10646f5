/*
 * Registers the welcome flow's five signals with a StrangeIoC context and pairs each one with the
 * command that runs when it is dispatched. MapBindings sets things up in a fixed order: the
 * signals become cross-context singletons on the injection binder, then the model step runs, then
 * the command binder maps signal types to commands. The same five signal types appear in both
 * steps, so every bound signal has exactly one command.
 */
using Assets.Scripts.ActionPool;
using Assets.Scripts.ActionPool.BonusMode.Signals;
using Assets.Scripts.ActionPool.BonusMode.Strange.Commands;
using Assets.Scripts.ActionPool.WelcomeScreen;
using Assets.Scripts.Billiards.App.Commands;
using Assets.Scripts.Billiards.App.Context;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.Tutorials.Commands;
using Assets.Scripts.Billiards.Modules.Lobby.Tutorials.Signals;
using strange.extensions.command.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;

namespace Assets.Scripts.ActionPool.WelcomeScreen
{
    /// <summary>
    /// Wiring for the welcome flow.
    /// </summary>
    public class WelcomeScreenContextConfig : AbstractContextConfigurator
    {
        /// <summary>
        /// Entry point for this configurator; it takes both the injection binder and the command
        /// binder from the context passed in.
        /// </summary>
        public override void MapBindings(MVCSContext context)
        {
            // Signals are bound before commands are mapped to them.
            BindSignals(context.injectionBinder);
            InjectModels(context.injectionBinder);
            MapCommands(context.commandBinder);
        }

        private void BindSignals(ICrossContextInjectionBinder injectionBinder)
        {
            // Cross-context singletons, so other contexts inject the same instances and their
            // dispatches reach the commands mapped below.
            injectionBinder.Bind<OpenWelcomeMessageSignal>().ToSingleton().CrossContext();
            
            injectionBinder.Bind<OpenChooseNicknameSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CheckForUncompletedWelcomeActionsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowFirstAvatarSelectWindowSignal>().ToSingleton().CrossContext();
            
            injectionBinder.Bind<ShowClaimWelcomeGiftSignal>().ToSingleton().CrossContext();
        }
        
        /// <summary>
        /// Adds no bindings, so calling it between signal and command setup changes nothing.
        /// </summary>
        private void InjectModels(ICrossContextInjectionBinder injectionBinder)
        {
        }

        /// <summary>
        /// Runs last, after BindSignals, so each signal type mapped here already has its
        /// cross-context singleton binding.
        /// </summary>
        private void MapCommands(ICommandBinder commandBinder)
        {
            // Each dispatch of these signals runs the command bound to it here.
            commandBinder.Bind<CheckForUncompletedWelcomeActionsSignal>().To<CheckForUncompletedWelcomeActionsCommand>();
            // The signal and command names differ here (OpenWelcomeMessage versus
            // ShowWelcomeMessage), so search for both names when tracing this step of the flow.
            commandBinder.Bind<OpenWelcomeMessageSignal>().To<ShowWelcomeMessageCommand>();
            commandBinder.Bind<OpenChooseNicknameSignal>().To<ShowChooseNicknameCommand>();
            commandBinder.Bind<ShowFirstAvatarSelectWindowSignal>().To<ShowFirstAvatarSelectWindowCommand>();
            commandBinder.Bind<ShowClaimWelcomeGiftSignal>().To<ShowClaimWelcomeGiftCommand>();
        }
    }
}
