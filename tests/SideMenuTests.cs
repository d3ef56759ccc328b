/*
 * Checks the side-menu shell: the app opens on Home inside a navigation page with four entries and
 * no home store named, tapping Home's box toggles the menu, choosing an entry swaps the detail
 * page and restyles the entries, and the specials and loyalty pages open. Each test starts from a
 * fresh Driver with settings cleared.
 */
using System.Linq;

using Xamarin.Forms;
using Xunit;

namespace WeborderBaseNew.Tests
{
    public class SideMenuTests
    {
        [Fact]
        public void StartShowsHomeInTheSideMenuPage()
        {
            var phone = new Driver();

            var detail = (NavigationPage)phone.Main.Detail;
            // The navigation bar is expected in the same blue that marks the selected entry's
            // text.
            Assert.Equal(Color.FromHex("#007AC2"), detail.BarBackgroundColor);
            var home = Assert.IsType<HomePage>(phone.Shown);
            Assert.Equal("https://www.restaurant.example/mobile-splash-page/", ((UrlWebViewSource)home.Descendants().OfType<WebView>().Single().Source).Url);
            Assert.Equal(new[] { "Home", "Order Now!", "View Menu", "Find a Store" }, phone.Entries.Select(entry => entry.Title));
            // The Driver cleared the settings, so no home-store name is shown.
            Assert.Equal("", phone.HomeStoreLabel);
        }

        [Fact]
        public void TapOnHomeTogglesTheSideMenuAndBackStays()
        {
            var phone = new Driver();
            // Home is expected to hold exactly one BoxView with exactly one tap recognizer; Single
            // fails if there are more.
            var box = phone.Shown.Descendants().OfType<BoxView>().Single();
            var tap = (TapGestureRecognizer)box.GestureRecognizers.Single();

            tap.SendTapped(box);
            Assert.True(phone.Main.IsPresented);
            tap.SendTapped(box);
            Assert.False(phone.Main.IsPresented);
            // True means the page consumed Back, so pressing it does not leave the app.
            Assert.True(phone.Shown.SendBackButtonPressed());
        }

        [Fact]
        public void TappingAnEntryOpensItsPageAndRestylesTheMenu()
        {
            var phone = new Driver();
            // The menu is opened first so the test can check that choosing an entry closes it.
            phone.Main.IsPresented = true;

            Assert.IsType<OrderPage>(phone.Tap("Order Now!"));

            Assert.Equal(Color.FromHex("#007AC2"), ((NavigationPage)phone.Main.Detail).BarBackgroundColor);
            var selected = phone.Entries.Where(entry => entry.TextColor == Color.FromHex("#007AC2")).ToList();
            Assert.Equal(new[] { "Order Now!" }, selected.Select(entry => entry.Title));
            Assert.Equal(Driver.OrderNowSelectedIcons, phone.Entries.Select(entry => entry.IconSource));
            // The list keeps no selection after navigating, so choosing the same entry later is
            // again a change.
            Assert.Null(phone.Menu.listView.SelectedItem);
            Assert.False(phone.Main.IsPresented);

            Assert.IsType<HomePage>(phone.Tap("Home"));
            // Choosing Home switches its own icon to the selected one, so restyling follows every
            // choice, not only Order Now!.
            Assert.Equal("icon_home.png", phone.Entries[0].IconSource);
        }

        [Fact]
        public void SpecialsAndLoyaltyPagesOpen()
        {
            var phone = new Driver();

            // Specials and Loyalty are not among the four entries, so each is set as the detail
            // directly; both are expected to consume Back.
            phone.Main.Detail = new NavigationPage(new SpecialsPage());
            Assert.Equal("Coupons and Specials", phone.Shown.Title);
            Assert.True(phone.Shown.SendBackButtonPressed());
            phone.Main.Detail = new NavigationPage(new LoyaltyPage());
            Assert.Equal("Torladex Loyalty", phone.Shown.Title);
            Assert.True(phone.Shown.SendBackButtonPressed());
        }
    }
}
