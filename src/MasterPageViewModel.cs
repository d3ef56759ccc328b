/*
 * Backs the side menu by building its fixed list of entries on first access and exposing the home
 * store name from Settings. It listens for the UpdateLabel message that StoreFinderViewModel sends
 * after a new home store is chosen. It then raises a change for the label, so the menu shows the
 * new name without the list being rebuilt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Xamarin.Forms;

namespace WeborderBaseNew
{
    //Colors: https://material.io/guidelines/style/color.html#color-color-palette

    class MasterPageViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// These hex strings are read by InitializePageList: the Home entry uses SelectedColorHex
        /// and the other entries use StandardColorHex.
        /// </summary>
        public static string BarColorHex = "#007AC2"; //user color 1
        public static string SelectedColorHex = "#007AC2"; //user color 1
        public static string StandardColorHex = "#424242";

        private List<MasterPageItem> _pageList;

        /// <summary>
        /// Nothing is stored here; each read goes to Settings, so a change notification is enough
        /// to refresh the bound label.
        /// </summary>
        public string HomeStoreLabelText {
            get { return Settings.HomeStoreName; }
        }

        public MasterPageViewModel()
        {
            // The subscription is keyed to the sender type and the message name, so only
            // UpdateLabel messages sent by a StoreFinderViewModel reach this handler.
            MessagingCenter.Subscribe<StoreFinderViewModel>(this, "UpdateLabel", (x) =>
            {
                UpdateLabel();
            });
        }

        protected void UpdateLabel()
        {
            NotifyPropertyChanged("HomeStoreLabelText");
        }

        public List<MasterPageItem> PageList
        {
            get
            {
                // The list is built lazily, and built again if it was emptied; since the builder
                // always adds four entries, in practice it runs once per view model.
                if (_pageList == null || _pageList.Count == 0)
                {
                    InitializePageList();
                }
                return _pageList;
            }
        }

        void InitializePageList()
        {
            _pageList = new List<MasterPageItem>();

            _pageList.Add(new MasterPageItem()
            {
                Title = "Home",
                IconSource = "icon_home.png",
                TextColor = Color.FromHex(SelectedColorHex),
                PageType = PageTypeIdentifier.Home,
                TargetType = typeof(HomePage)
            });

            _pageList.Add(new MasterPageItem()
            {
                Title = "Order Now!",
                IconSource = "icon_order_unselected.png",
                TextColor = Color.FromHex(StandardColorHex),
                PageType = PageTypeIdentifier.OrderNow,
                TargetType = typeof(OrderPage)
            });

            _pageList.Add(new MasterPageItem()
            {
                Title = "View Menu",
                IconSource = "icon_menu_unselected.png",
                TextColor = Color.FromHex(StandardColorHex),
                PageType = PageTypeIdentifier.ViewMenu,
                TargetType = typeof(MenuPage)
            });

            _pageList.Add(new MasterPageItem()
            {
                Title = "Find a Store",
                IconSource = "icon_locations_unselected.png",
                TextColor = Color.FromHex(StandardColorHex),
                PageType = PageTypeIdentifier.StoreFinder,
                TargetType = typeof(StoreFinder)
            });
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
