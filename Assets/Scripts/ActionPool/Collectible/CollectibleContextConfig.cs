using Assets.Scripts.ActionPool.Collectible.Models;
using Assets.Scripts.Billiards.App.Context;
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.command.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;

namespace Assets.Scripts.ActionPool.Collectible
{
    /// <summary>
    /// Binds UsedCollectibles once, shared across contexts, so every tab and the saver work with
    /// the same seen-item list; the config reply also fills the collectible lists.
    /// </summary>
    public class CollectibleContextConfig : AbstractContextConfigurator
    {

        public override void MapBindings(MVCSContext context)
        {
            BindSignals(context.injectionBinder);
            InjectModels(context.injectionBinder);
            MapCommands(context.commandBinder);
            AddComandBinding<GameConfigResultSignal, ParseCollectibleCommand>(context);
        }

        private void BindSignals(ICrossContextInjectionBinder injectionBinder)
        {
        }

        private void InjectModels(ICrossContextInjectionBinder injectionBinder)
        {
            // The singleton loads saved ids in its constructor, so this binding decides when
            // PlayerPrefs is read.
            injectionBinder.Bind<UsedCollectibles>().ToSingleton().CrossContext();
        }

        private void MapCommands(ICommandBinder commandBinder)
        {
        }
    }
}
