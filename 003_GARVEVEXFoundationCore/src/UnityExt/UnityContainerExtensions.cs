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
    }
}
