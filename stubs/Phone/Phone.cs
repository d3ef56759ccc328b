// Stand-in for the phone and its Xamarin.Forms platform (Android's MainActivity and renderers),
// which can't run here: it loads the app, counts every page as drawn so alerts and appearing
// reach it, hands alerts to the driver (example or test) to answer, runs main-thread calls at
// once, and prints and records the addresses the app opens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public static class Phone
    {
        static readonly object AlertSubscriber = new object();
        static bool _initialized;

        /// <summary>The driver's answer to an alert: true taps Accept, false taps Cancel.</summary>
        public static Func<AlertArguments, bool> AnswerAlert = alert => false;

        public static List<string> OpenedUris { get; } = new List<string>();

        /// <summary>What Forms.Init does on a phone; call it before the app is created.</summary>
        public static void Init()
        {
            if (_initialized)
            {
                return;
            }
            _initialized = true;
            Device.PlatformServices = new PlatformServices();
            Device.Info = new Screen();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            MessagingCenter.Subscribe<Page, AlertArguments>(AlertSubscriber, "Xamarin.SendAlert", (page, alert) => alert.SetResult(AnswerAlert(alert)));
        }

        /// <summary>Shows the app's MainPage, as LoadApplication does on a phone.</summary>
        public static void LoadApplication(Application app)
        {
            foreach (var element in app.Descendants())
            {
                Draw(element);
            }
            app.DescendantAdded += (sender, e) =>
            {
                Draw(e.Element);
                if (e.Element is Page page && page.Parent is FlyoutPage flyout && flyout.Detail == page)
                {
                    page.SendAppearing();
                }
            };
            app.MainPage.SendAppearing();
        }

        static void Draw(Element element)
        {
            if (element is VisualElement visual)
            {
                visual.IsPlatformEnabled = true;
            }
        }

        class Screen : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action) => action();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
            public Color GetNamedColor(string name) => Color.Default;
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

            public void OpenUriAction(Uri uri)
            {
                Console.WriteLine("Opened " + uri.OriginalString);
                OpenedUris.Add(uri.OriginalString);
            }

            public Ticker CreateTicker() => throw new NotSupportedException();
            public string GetHash(string input) => throw new NotSupportedException();
            public string GetMD5Hash(string input) => throw new NotSupportedException();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
            public void QuitApplication() => throw new NotSupportedException();
        }
    }
}
