// Stand-in for a Xamarin.Forms phone platform (none that runs here is served): the least that
// Xamarin.Forms needs to create the App and its pages, with no renderer behind them.
using System;
using System.IO;
using System.Reactive.Concurrency;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using ReactiveUI;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace HSMetaDetector.Stubs
{
    public class PhonePlatform : IPlatformServices, ISystemResourcesProvider
    {
        private static Thread mainThread;

        /// <summary>
        /// The phone's main (UI) thread, which runs ReactiveUI's main-thread work too.
        /// </summary>
        public static EventLoopScheduler MainThread { get; } = new EventLoopScheduler(start =>
        {
            mainThread = new Thread(start) { IsBackground = true, Name = "Main" };
            return mainThread;
        });

        /// <summary>
        /// Installs the platform; call it before the App is created.
        /// </summary>
        public static void Init()
        {
            var platform = new PhonePlatform();
            Device.PlatformServices = platform;
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(platform);
            RxApp.MainThreadScheduler = MainThread;
        }

        public string RuntimePlatform => Device.Android;
        public bool IsInvokeRequired => Thread.CurrentThread != mainThread;
        /// <summary>
        /// Always Light in this stub; a real phone reports the system's theme.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => MainThread.Schedule(action);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(input)));
        /// <summary>
        /// Every named size gives 14 in this stub, whereas a real platform returns a different font
        /// size for each NamedSize.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Color GetNamedColor(string name) => Color.Default;
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        public Ticker CreateTicker() => throw new NotSupportedException("The stand-in phone has no animations.");
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();

        /// <summary>
        /// The callback runs on a thread-pool thread here, not on the main thread as on
        /// Xamarin.Forms' Android platform.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Task.Run(async () =>
            {
                do
                    await Task.Delay(interval);
                while (callback());
            });
        }
    }
}
