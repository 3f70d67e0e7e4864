/*
 * Extension methods on the cross-context injection binder. SafeBind variants unbind a key before
 * binding it again, so a repeated setup replaces the old binding. RegisterCrossContextSingleton
 * variants bind a type, or a given instance, so other contexts can share it.
 */
using strange.extensions.injector.api;

namespace PirateKings.Framework
{
    public static class BinderExtentions
    {
        public static IInjectionBinding SafeBind<I, T>(this ICrossContextInjectionBinder injectionBinder)
        {
            injectionBinder.Unbind<I>();
            // The binding is returned so callers can chain ToSingleton or CrossContext, as the
            // race competition helper does.
            return injectionBinder.Bind<I>().To<T>();
        }

        public static IInjectionBinding SafeBind<T>(this ICrossContextInjectionBinder injectionBinder)
        {
            injectionBinder.Unbind<T>();
            return injectionBinder.Bind<T>();
        }

        public static void RegisterCrossContextSingleton<T>(this ICrossContextInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<T>().ToSingleton().CrossContext();
        }

        public static void RegisterCrossContextSingleton<I, T>(this ICrossContextInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<I>().To<T>().ToSingleton().CrossContext();
        }
        /// <summary>
        /// The instance is bound as a value, so every resolution of T yields that same object.
        /// </summary>
        public static void RegisterCrossContextSingleton<T>(this ICrossContextInjectionBinder injectionBinder, T instance)
        {
            injectionBinder.Bind<T>().ToValue(instance).ToSingleton().CrossContext();
        }

        public static void RegisterCrossContextSingleton<I, T>(this ICrossContextInjectionBinder injectionBinder, T instance)
        {
            injectionBinder.Bind<I>().To<T>().ToValue(instance).CrossContext();
        }
    }
}
