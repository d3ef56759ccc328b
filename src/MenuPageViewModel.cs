/*
 * Supplies the menu web view's address and greeting, reports whether a home store is set, and
 * hands a chosen item ID on to ordering through MessagingCenter.
 */
using System.ComponentModel;

using Xamarin.Forms;

namespace WeborderBaseNew
{
    public class MenuPageViewModel: INotifyPropertyChanged
    {
        public bool AlreadyNagged;

        string _interactiveMenuURL = "https://orders.example/shop/custom/interactive-menu/shop-menu-new.htm";
        int _defaultStoreKeylok = 1085;

        public string SelectedItemID = "";

        public string WelcomeTitle  { get { return "Welcome to Grecoville!"; } }
        /// <summary>
        /// A stored setting of 0 counts as no choice and falls back to _defaultStoreKeylok.
        /// </summary>
        int _keylokNumber {
            get
            {
                if(Settings.KeylokSetting == 0)
                {
                    return _defaultStoreKeylok;
                }
                else
                {
                    return Settings.KeylokSetting;
                }
            }
        }

        public bool NoHomeStore { get { return !Settings.IsHomeStoreSet; } }

        public string InteractiveMenuURL
        {
            get
            {
                // Appends the chosen number as a query value; with no stored setting the address
                // ends in ?keylok=1085.
                return _interactiveMenuURL + "?keylok=" + _keylokNumber;
            }
        }

        public void LaunchOrdering(string pItemID)
        {
            // The ID is set before sending, because a subscriber to NavigateToItem receives this
            // view model and reads the ID from it.
            SelectedItemID = pItemID;
            MessagingCenter.Send(this, "NavigateToItem");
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
