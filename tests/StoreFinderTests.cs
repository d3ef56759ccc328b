/*
 * Drives the Find a Store page: pins and the list fill from the view model's stores, the map
 * centers on the user's fix only when location is granted, a saved home store is picked out after
 * a restart, and a failed load leaves an empty map. Taps on pins, list rows, Call, Navigate and
 * phone labels are checked through settings, alerts and the addresses opened on the phone. The
 * field initializer gives each test its own Driver, so settings start cleared and alerts are
 * declined.
 */
using System.Linq;
using System.Reflection;

using Plugin.Geolocator;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xunit;

namespace WeborderBaseNew.Tests
{
    public class StoreFinderTests
    {
        readonly Driver phone = new Driver();

        StoreFinder OpenStores()
        {
            var page = (StoreFinder)phone.Tap("Find a Store");
            // Stores arrive in the background, so the test waits until the list exists and every
            // store has a pin.
            Driver.WaitFor(() => Model(page).Stores != null && MapOf(page).Pins.Count == Model(page).Stores.Count);
            return page;
        }

        static StoreFinderViewModel Model(StoreFinder page) => (StoreFinderViewModel)page.BindingContext;
        static Map MapOf(StoreFinder page) => page.Descendants().OfType<Map>().Single();
        static Button ButtonOf(StoreFinder page, string text) => page.Descendants().OfType<Button>().First(button => button.Text == text);

        [Fact]
        public void StoresLoadOntoTheMapAndTheList()
        {
            // Granting permission and setting a fix lets the page center the map on 39.78, -89.65.
            CrossPermissions.Current.PromptAnswer = PermissionStatus.Granted;
            CrossGeolocator.Current.Fix = new Plugin.Geolocator.Abstractions.Position(39.78, -89.65);
            var page = OpenStores();
            var map = MapOf(page);
            Assert.Equal(new[] { "Downtown", "Riverside", "Lakeview" }, map.Pins.Select(pin => pin.Label));
            Assert.Equal(Model(page).Stores, page.listView.ItemsSource);
            Driver.WaitFor(() => map.VisibleRegion != null);
            Assert.Equal(39.78, map.VisibleRegion.Center.Latitude);
            Assert.Equal(-89.65, map.VisibleRegion.Center.Longitude);
            // Compared to 6 decimal places because Miles comes back through meters: 5 miles is
            // stored as 8046.72 m, then divided by 1609.344 again.
            Assert.Equal(5, map.VisibleRegion.Radius.Miles, 6);
            Assert.Equal("", Model(page).StoreName);

            CrossPermissions.Current.PromptAnswer = PermissionStatus.Denied;
            // With permission denied the map is never moved, so VisibleRegion stays null.
            Assert.Null(MapOf(OpenStores()).VisibleRegion);

            Settings.KeylokSetting = 1102;
            Settings.IsHomeStoreSet = true;
            // A new Driver that keeps settings acts as a restarted app with 1102 saved; the page
            // should name Riverside and mark its button as the current home store.
            page = (StoreFinder)new Driver(clearSettings: false).Tap("Find a Store");
            Driver.WaitFor(() => Model(page).StoreName == "Riverside");
            Assert.Equal("Current Home Store", Model(page).HomeStoreButtonLabel);

            // API_URL is a private static field, so reflection points it at a local address; the
            // page must still open, with no pins.
            var url = typeof(StoreFinderViewModel).GetField("API_URL", BindingFlags.NonPublic | BindingFlags.Static);
            var served = url.GetValue(null);
            url.SetValue(null, "http://127.0.0.1:9/shop/api/stores");
            try
            {
                var offline = new Driver();
                page = (StoreFinder)offline.Tap("Find a Store");
                Assert.Same(page, offline.Shown);
                Assert.Empty(MapOf(page).Pins);
            }
            finally
            {
                // Restored in finally so a failed assertion cannot leave later tests loading from
                // the wrong address; tests run one at a time, so no other test sees the swap.
                url.SetValue(null, served);
            }
        }

        [Fact]
        public void PinTapShowsTheStoreAndSetAsHomeStoreSavesIt()
        {
            var page = OpenStores();
            var model = Model(page);
            // Tapping a pin selects that store; Lakeview's hours for today are expected to be
            // empty.
            MapOf(page).Pins.Single(pin => pin.Label == "Lakeview").SendTap();
            Assert.Equal("", model.StoreHoursToday);

            MapOf(page).Pins.Single(pin => pin.Label == "Downtown").SendTap();
            Assert.Equal("Downtown", model.StoreName);
            Assert.Equal("12 Main St, Springfield", model.StoreAddress);
            Assert.Equal("2175550101", model.StorePhone);
            Assert.Equal("Open today 11:00 AM - 10:00 PM", model.StoreHoursToday);
            var setHome = ButtonOf(page, "Set As Home Store");
            Assert.True(setHome.IsEnabled);

            setHome.SendClicked();
            // Saving writes the keylok, the flag and the name together, then the button is
            // relabelled and disabled, the side menu shows the name, the menu address follows, and
            // no alert is raised.
            Assert.Equal((1085, true, "Downtown"), (Settings.KeylokSetting, Settings.IsHomeStoreSet, Settings.HomeStoreName));
            Assert.Equal("Current Home Store", setHome.Text);
            Assert.False(setHome.IsEnabled);
            Assert.Equal("Downtown", phone.HomeStoreLabel);
            Assert.EndsWith("?keylok=1085", Driver.MenuAddress(phone.Tap("View Menu")));
            Assert.Empty(phone.Alerts);
        }

        [Fact]
        public void StoreTappedInTheListBecomesHomeStoreOnYes()
        {
            var page = OpenStores();
            var list = (IListViewController)page.listView;

            // Row 1 is Riverside; Answer is still false, so the question is declined, nothing is
            // saved and the map is not moved.
            list.NotifyRowTapped(1, null);
            Assert.Equal("Set Riverside as your home store?", phone.Alerts.Single());
            Assert.False(Settings.IsHomeStoreSet);
            Assert.Null(MapOf(page).VisibleRegion);

            phone.Answer = true;
            // Accepting saves Riverside as 1102, moves the map to its position and updates the
            // side menu's label.
            list.NotifyRowTapped(1, null);
            Assert.Equal((1102, "Riverside"), (Settings.KeylokSetting, Settings.HomeStoreName));
            Assert.Equal(39.817, MapOf(page).VisibleRegion.Center.Latitude);
            Assert.Equal("Riverside", phone.HomeStoreLabel);
        }

        [Fact]
        public void CallAndNavigateOpenThePhoneAndTheMap()
        {
            var page = OpenStores();
            MapOf(page).Pins[0].SendTap();

            ButtonOf(page, "Call").SendClicked();
            ButtonOf(page, "Navigate").SendClicked();
            // In the second row the phone number is the only Label with a gesture recognizer;
            // tapping it dials that store.
            var phoneLabel = page.listView.TemplatedItems[1].Descendants().OfType<Label>().Single(label => label.GestureRecognizers.Any());
            ((TapGestureRecognizer)phoneLabel.GestureRecognizers[0]).SendTapped(phoneLabel);

            // Call and Navigate use the pin-selected Downtown, then the list label dials
            // Riverside, so the order matters; the geo address is URL-encoded, with its comma
            // written as %2C.
            Assert.Equal(new[] { "tel:2175550101", "geo:0,0?q=12+Main+St+Springfield%2C+IL+62701", "tel:2175550142" }, Phone.Phone.OpenedUris);
        }
    }
}
