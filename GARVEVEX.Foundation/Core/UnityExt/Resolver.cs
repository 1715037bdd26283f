using System;
using GARVEVEX.Foundation.Core.UnityExt.EventBrokerExtension;
using Unity;

namespace GARVEVEX.Foundation.Core.UnityExt
{
    /// <summary>
    /// Static access to the app container that BaseAppContainer hands over with SetResolver.
    /// Singletons live as long as the container; instances given to it take part in the event
    /// broker like the objects it builds.
    /// </summary>
    public static class Resolver
    {
        private static IUnityContainer _container;

        public static void SetResolver(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// An interface or abstract class that nothing registered gives null; a concrete class is
        /// built by the container.
        /// </summary>
        public static T Resolve<T>()
        {
            return _container.ResolveOrNull<T>();
        }

        /// <summary>
        /// A name that nothing registered gives null.
        /// </summary>
        public static T Resolve<T>(string name)
        {
            return _container.IsRegistered<T>(name) ? _container.Resolve<T>(name) : default(T);
        }

        public static void RegisterSingleton<TFrom, TTo>() where TTo : TFrom
        {
            _container.RegisterSingleton<TFrom, TTo>();
        }

        public static void RegisterSingleton<TFrom, TTo>(string name) where TTo : TFrom
        {
            _container.RegisterSingleton<TFrom, TTo>(name);
        }

        /// <summary>
        /// Registers a singleton named after the implementing type, so several implementations of
        /// one interface stand side by side (ResolveAll, or Resolve with the type's name).
        /// </summary>
        public static void RegisterSingletonByName<TFrom, TTo>() where TTo : TFrom
        {
            _container.RegisterSingleton<TFrom, TTo>(typeof(TTo).Name);
        }

        public static void RegisterSingleton<T>(T instance)
        {
            _container.RegisterInstance<T>(instance);
        }

        public static void RegisterType<TFrom, TTo>() where TTo : TFrom
        {
            _container.RegisterType<TFrom, TTo>();
        }

        public static void RegisterType<TFrom, TTo>(string name) where TTo : TFrom
        {
            _container.RegisterType<TFrom, TTo>(name);
        }

        public static void RegisterInstance<T>(T instance)
        {
            _container.RegisterInstance<T>(instance);
        }

        public static bool IsRegistered(Type type)
        {
            return _container.IsRegistered(type);
        }

        /// <summary>
        /// Detaches the object from the event broker, so that nothing holds it any longer.
        /// </summary>
        public static void RemoveDependencies(object obj)
        {
            _container.Configure<SimpleEventBrokerExtension>()?.Broker.Unregister(obj);
        }
    }
}
