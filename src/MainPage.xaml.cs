/*
 * Turns a MasterDetailPage into the app's navigation shell, where the master list picks which page
 * appears in the detail area. Tapping a list item builds a new page of that item's TargetType,
 * wraps it in a NavigationPage colored from MasterPageViewModel, restyles every list item and
 * closes the drawer. A "NavigateToItem" message from MenuPageViewModel follows the same path, but
 * it opens an OrderPage for the given item ID and highlights the OrderNow entry.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.ComponentModel;

namespace WeborderBaseNew
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : MasterDetailPage, INotifyPropertyChanged
    {
        /// <summary>
        /// Read-only passthrough of a static value on MasterPageViewModel, exposed here so XAML can
        /// bind to it through the page's own binding context.
        /// </summary>
        public string BarColorHex {
            get { return MasterPageViewModel.BarColorHex; }
        }

        public MainPage()
        {
            InitializeComponent();
            // Pointing the binding context at the page itself is what lets bindings such as
            // BarColorHex resolve to this class.
            BindingContext = this;
            masterPage.listView.ItemSelected += OnItemSelected;
            // Only messages sent by a MenuPageViewModel under this exact name reach the handler,
            // which reads the ID from the sender itself.
            MessagingCenter.Subscribe<MenuPageViewModel>(this, "NavigateToItem", (e) => { NavigateToItem(e.SelectedItemID); });

            if (Device.RuntimePlatform == "UWP")
            {
                this.MasterBehavior = MasterBehavior.SplitOnPortrait;
            }
        }
          
        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // The selection can be null, for example when SelectedItem is reset to null further
            // down, and such events do nothing.
            var item = e.SelectedItem as MasterPageItem;
            if (item != null)
            {
                // Each entry is restyled, and only the tapped one, matched by reference, gets the
                // selected color and icon.
                foreach (MasterPageItem m in masterPage.listView.ItemsSource)
                {
                    SetIconAndColor(m, (m == item));
                }

                // A fresh page is created on every tap, so TargetType needs a parameterless
                // constructor, and the previous detail page's state is not kept.
                Detail = new NavigationPage((Page)Activator.CreateInstance(item.TargetType)) { BarTextColor = Color.White, BackgroundColor = Color.FromHex(MasterPageViewModel.SelectedColorHex), BarBackgroundColor = Color.FromHex(MasterPageViewModel.SelectedColorHex) };

                // Clearing the selection lets the same entry be tapped again and still raise
                // ItemSelected.
                masterPage.listView.SelectedItem = null;

                IsPresented = false;
            }
        }

        public void NavigateToItem(string pItemID)
        {
            foreach (MasterPageItem m in masterPage.listView.ItemsSource)
            {
                // The OrderNow entry is highlighted because an order page is shown whichever menu
                // item led here.
                SetIconAndColor(m, (m.PageType == PageTypeIdentifier.OrderNow));
            }

            Detail = new NavigationPage(new OrderPage(pItemID)) { BarTextColor = Color.White, BackgroundColor = Color.FromHex(MasterPageViewModel.SelectedColorHex), BarBackgroundColor = Color.FromHex(MasterPageViewModel.SelectedColorHex) };

            masterPage.listView.SelectedItem = null;

            IsPresented = false;
        }

        /// <summary>
        /// Sets text color to the selected or standard hex, then swaps the icon to the selected or
        /// unselected image for known page types; any other type keeps its current IconSource.
        /// </summary>
        public static void SetIconAndColor(MasterPageItem pItem, bool pSelected)
        {
            pItem.TextColor = (pSelected == false)
                ? Color.FromHex(MasterPageViewModel.StandardColorHex)
                : Color.FromHex(MasterPageViewModel.SelectedColorHex);

            switch (pItem.PageType)
            {
                case PageTypeIdentifier.Home:
                    pItem.IconSource = (pSelected == false)
                        ? "icon_home_unselected.png"
                        : "icon_home.png";
                    break;
                case PageTypeIdentifier.ViewSpecials:
                    pItem.IconSource = (pSelected == false)
                        ? "icon_coupons_unselected.png"
                        : "icon_coupons.png";
                    break;
                case PageTypeIdentifier.ViewMenu:
                    pItem.IconSource = (pSelected == false)
                        ? "icon_menu_unselected.png"
                        : "icon_menu.png";
                    break;
                case PageTypeIdentifier.StoreFinder:
                    pItem.IconSource = (pSelected == false)
                        ? "icon_locations_unselected.png"
                        : "icon_locations.png";
                    break;
                case PageTypeIdentifier.OrderNow:
                    pItem.IconSource = (pSelected == false)
                        ? "icon_order_unselected.png"
                        : "icon_order.png";
                    break;
                case PageTypeIdentifier.Loyalty:
                    pItem.IconSource = (pSelected == false)
                        ? "icon_rewards_unselected.png"
                        : "icon_rewards.png";
                    break;
                default:
                    break;
            }
        }
    }
}
