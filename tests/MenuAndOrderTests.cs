/*
 * Checks the View Menu page and its hand-off to ordering: the menu address follows the saved home
 * store, a reminder appears once when none is saved, an item the page sends through its web bridge
 * opens the order page only after the user accepts, and Back on the order page steps back in web
 * history without leaving the page.
 */
using System.Linq;

using Xamarin.Forms;
using Xunit;

namespace WeborderBaseNew.Tests
{
    public class MenuAndOrderTests
    {
        const string Reminder = "Right now, you're seeing a default menu.  Please set your Home Store to see your location's menu.";

        [Fact]
        public void MenuAddressAndReminderFollowTheHomeStore()
        {
            var phone = new Driver();
            var menu = phone.Tap("View Menu");
            Assert.Equal("https://orders.example/shop/custom/interactive-menu/shop-menu-new.htm?keylok=1085", Driver.MenuAddress(menu));
            Assert.Equal(new[] { Reminder }, phone.Alerts);
            // Disappearing and appearing again must not repeat the reminder, so the alert count
            // stays at one.
            menu.SendDisappearing();
            menu.SendAppearing();
            Assert.Single(phone.Alerts);

            // Settings are written directly rather than through the store finder; with
            // IsHomeStoreSet true the new tap shows keylok 1102 and adds no reminder.
            Settings.KeylokSetting = 1102;
            Settings.IsHomeStoreSet = true;
            Assert.EndsWith("?keylok=1102", Driver.MenuAddress(phone.Tap("View Menu")));
            Assert.Single(phone.Alerts);
        }

        [Fact]
        public void ItemTappedInTheMenuIsOrderedOnYes()
        {
            var phone = new Driver();
            var menu = phone.Tap("View Menu");
            var bridge = menu.Descendants().OfType<HybridWebView>().Single();

            // InvokeAction is what the web bridge calls with the page's data; Answer is still
            // false, so the alert is declined and the menu page stays shown.
            bridge.InvokeAction("42");
            Assert.Equal("Would you like to order this item?", phone.Alerts.Last());
            Assert.Same(menu, phone.Shown);

            phone.Answer = true;
            // The side menu is opened first so the test can check that ordering closes it.
            phone.Main.IsPresented = true;
            bridge.InvokeAction("42");
            var order = Assert.IsType<OrderPage>(phone.Shown);
            Assert.Equal("https://orders.example/store/Item/New/42", ((UrlWebViewSource)order.Descendants().OfType<GeoWebView>().Single().Source).Url);
            Assert.Equal(Driver.OrderNowSelectedIcons, phone.Entries.Select(entry => entry.IconSource));
            Assert.Single(phone.Entries, entry => entry.TextColor == Color.FromHex("#007AC2"));
            Assert.False(phone.Main.IsPresented);
        }

        [Fact]
        public void OrderPageBackStepsBackInWebHistoryOnly()
        {
            var phone = new Driver();
            var order = phone.Tap("Order Now!");
            var web = order.Descendants().OfType<GeoWebView>().Single();
            Assert.Equal("https://orders.example/store", ((UrlWebViewSource)web.Source).Url);
            int goBacks = 0;
            web.GoBackRequested += (sender, e) => goBacks++;

            // With no web history Back is still consumed and no GoBack is requested; once
            // CanGoBack is true one GoBack is requested, and the order page stays shown either
            // way.
            Assert.True(order.SendBackButtonPressed());
            Assert.Equal(0, goBacks);
            ((IWebViewController)web).CanGoBack = true;
            Assert.True(order.SendBackButtonPressed());
            Assert.Equal(1, goBacks);
            Assert.Same(order, phone.Shown);
        }
    }
}
