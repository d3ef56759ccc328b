/*
 * Builds the order web address for a view from a fixed root, adding an item path when the item
 * constructor is used, and provides a helper that raises PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace WeborderBaseNew.ViewModels
{
    public class OrderPageViewModel : INotifyPropertyChanged
    {
        public string WeborderURL { get; set; }

        private string _weborderURLRoot = @"https://orders.example/store";

        public OrderPageViewModel()
        {
            WeborderURL = _weborderURLRoot;
        }

        public OrderPageViewModel(string pItemID)
        {
            // For example, item "42" yields the root followed by "/Item/New/42"; a null item
            // leaves the URL ending in "/Item/New/".
            WeborderURL = _weborderURLRoot + "/Item/New/" + pItemID;
        }

        #region INotifyPropertyChanged Implimentation
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String name)
        {
            // Copying to a local keeps the handler from turning null between the check and the
            // call.
            PropertyChangedEventHandler eh = PropertyChanged;

            if (eh != null)
                eh(this, new PropertyChangedEventArgs(name));
        }
        #endregion
    }
}
