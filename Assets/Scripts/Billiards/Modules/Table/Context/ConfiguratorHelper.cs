/*
 * Replaces the binding for T with a single, already-injected instance of V, so every later
 * injection of T receives that same decorator object.
 */
using strange.extensions.injector.api;

namespace Assets.Scripts.Billiards.Modules.Table.Context
{
    public static class ConfiguratorHelper
    {
        public static IInjectionBinding DecorateAndBind<T, V>(strange.extensions.context.impl.MVCSContext context) where V : T, new()
        {
            V decorator = new V();
            context.injectionBinder.injector.Inject(decorator);
            context.injectionBinder.Unbind<T>();
            return context.injectionBinder.Bind<T>().To(decorator);
        }
    }
}
