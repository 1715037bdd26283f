using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.UnityExt;
using Unity;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace Ralbebex.Tests.Foundation
{
    /// <summary>
    /// Lets Xamarin.Forms run without a device: main-thread work runs at once, timers on the
    /// thread pool. Tests that use it share the static Resolver, so they run one at a time.
    /// </summary>
    public class FormsTestPlatform : IPlatformServices, ISystemResourcesProvider
    {
        private static bool initialized;

        public static void Init()
        {
            if (!initialized)
            {
                initialized = true;
                Device.PlatformServices = new FormsTestPlatform();
                DependencyService.RegisterSingleton<ISystemResourcesProvider>(new FormsTestPlatform());
            }
            Resolver.SetResolver(new UnityContainer());
        }

        public bool IsInvokeRequired => false;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;
        public void BeginInvokeOnMainThread(Action action) => action();
        public Ticker CreateTicker() => null;
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => input.GetHashCode().ToString();
        public string GetMD5Hash(string input) => GetHash(input);
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(new MemoryStream());
        public IIsolatedStorageFile GetUserStoreForApplication() => null;
        public void OpenUriAction(Uri uri) { }
        public void QuitApplication() { }
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Task.Run(async () =>
            {
                do await Task.Delay(interval); while (callback());
            });
        }

        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    [CollectionDefinition("Resolver", DisableParallelization = true)]
    public class ResolverCollection
    {
    }
}
