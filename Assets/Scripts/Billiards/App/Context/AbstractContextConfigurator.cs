using strange.extensions.context.impl;

namespace Assets.Scripts.Billiards.App.Context
{
    /// <summary>
    /// One part of a context's bindings; ConfigurableMVCSContext applies its configurators in list order.
    /// </summary>
    public abstract class AbstractContextConfigurator
    {
        public abstract void MapBindings(MVCSContext context);

        /// <summary>
        /// Adds the command to the signal's binding, keeping the commands bound to it before.
        /// </summary>
        protected void AddComandBinding<TSignal, TCommand>(MVCSContext context)
        {
            (context.commandBinder.GetBinding<TSignal>() ?? context.commandBinder.Bind<TSignal>()).To<TCommand>();
        }
    }
}
