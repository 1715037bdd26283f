using Unity;

namespace GARVEVEX.Foundation.Core.UnityExt
{
    public static class UnityContainerExtensions
    {
        /// <summary>
        /// Like Resolve, but an interface or abstract class that nothing registered gives null
        /// instead of an exception.
        /// </summary>
        public static T ResolveOrNull<T>(this IUnityContainer container)
        {
            if ((typeof(T).IsInterface || typeof(T).IsAbstract) && !container.IsRegistered<T>())
                return default(T);

            return container.Resolve<T>();
        }

        /// <summary>
        /// The named registration, or null when nothing is registered under that name.
        /// </summary>
        public static T ResolveOrNull<T>(this IUnityContainer container, string name)
        {
            return container.IsRegistered<T>(name) ? container.Resolve<T>(name) : default(T);
        }

        /// <summary>
        /// The field's object, resolved into the field on first use.
        /// </summary>
        public static T CreateIfNull<T>(this IUnityContainer container, ref T field) where T : class
        {
            return field ?? (field = container.Resolve<T>());
        }
    }
}
