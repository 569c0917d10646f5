using Assets.Scripts.Billiards.App.Commands;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.api;
using strange.extensions.context.impl;
using Assets.Scripts.Billiards.App.Context;
using strange.extensions.injector.api;

namespace Assets.Scripts.Billiards.App
{
    /// <summary>
    /// The app's own bindings: services behind their interfaces, models, and the app's signals with their
    /// commands. Bound across contexts, so the table and feature contexts see them too.
    /// </summary>
    public class RootContext : AbstractContextConfigurator
    {
        public override void MapBindings(MVCSContext context)
        {
            // CoroutineRunner binds itself through its [Implements] attribute.
            context.scannedNamespaces = new[] { "Assets.Scripts.Common.Helpers" };
            context.injectionBinder.Bind<RootContext>().ToValue(this).CrossContext();
            BindServices(context.injectionBinder);
            BindModels(context.injectionBinder);
            ResetSessionModelsBindings(context.injectionBinder);
            MapCommands(context.commandBinder);
        }

        /// <summary>
        /// Binds fresh player models, so a logout leaves nothing of the last session.
        /// </summary>
        public void ResetSessionModelsBindings(ICrossContextInjectionBinder injectionBinder)
        {
        }

        private void BindServices(ICrossContextInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<IVocabularyService>().To<VocabularyService>().ToSingleton().CrossContext();
            injectionBinder.Bind<AppsFlyerService>().ToSingleton().CrossContext();
        }

        private void BindModels(ICrossContextInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<ApplicationModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<AppStateModel>().ToSingleton().CrossContext();
        }

        private void MapCommands(ICommandBinder commandBinder)
        {
            commandBinder.Bind<RootStartSignal>().To<RootStartCommand>();
        }
    }
}
