/*
 * Gives each test a freshly started app on the Phone platform in a known state: settings
 * optionally cleared, the permission prompt answered Denied, no GPS fix, no opened addresses, and
 * alerts recorded and answered with Answer. Its properties reach the side menu and the shown page
 * through the MainPage tree, and Tap chooses an entry by title as a user would.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

using Plugin.Geolocator;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.Settings;
using Xamarin.Forms;
using Xunit;

using WeborderBaseNew;

// Xamarin.Forms keeps static state (Application.Current, MessagingCenter, Device).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WeborderBaseNew.Tests
{
    /// <summary>Plays the user's part on the phone stand-in, through a freshly started App.</summary>
    class Driver
    {
        /// <summary>
        /// Icon sources the tests expect for the four entries, in menu order, once Order Now! is
        /// selected.
        /// </summary>
        public static readonly string[] OrderNowSelectedIcons = { "icon_home_unselected.png", "icon_order.png", "icon_menu_unselected.png", "icon_locations_unselected.png" };

        public readonly MainPage Main;
        public readonly List<string> Alerts = new List<string>();
        public bool Answer;

        public Driver(bool clearSettings = true)
        {
            Phone.Phone.Init();
            if (clearSettings)
            {
                // Deleting the settings file keeps home-store state from an earlier test or run
                // out; pass false to keep it, as a restarted app would.
                CrossSettings.Current.Clear();
            }
            CrossPermissions.Current.PromptAnswer = PermissionStatus.Denied;
            CrossGeolocator.Current.Fix = null;
            Phone.Phone.OpenedUris.Clear();
            // Phone keeps one static handler, so each new Driver replaces the last one's and
            // collects messages in its own Alerts.
            Phone.Phone.AnswerAlert = alert => { Alerts.Add(alert.Message); return Answer; };
            var app = new App();
            Phone.Phone.LoadApplication(app);
            Main = (MainPage)app.MainPage;
        }

        public MasterPage Menu => (MasterPage)Main.Master;
        public List<MasterPageItem> Entries => Menu.listView.ItemsSource.Cast<MasterPageItem>().ToList();
        /// <summary>
        /// Reads the last Label in the menu's tree as the home-store name, the same way the example
        /// prints it.
        /// </summary>
        public string HomeStoreLabel => Menu.Descendants().OfType<Label>().Last().Text;
        public Page Shown => ((NavigationPage)Main.Detail).CurrentPage;

        public static string MenuAddress(Page page) => page.Descendants().OfType<HybridWebView>().Single().Uri;

        public Page Tap(string title)
        {
            // Single throws if no entry, or more than one, has that title; setting SelectedItem is
            // how the ListView sees a tap.
            Menu.listView.SelectedItem = Entries.Single(entry => entry.Title == title);
            return Shown;
        }

        public static void WaitFor(Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                // Polls every 20 ms for work such as store loading, failing the test after 10
                // seconds rather than hanging.
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(10), "timed out");
                Thread.Sleep(20);
            }
        }
    }
}
