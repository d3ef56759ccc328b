/*
 * Home screen that marks hardware back presses as handled, so back does nothing here, and opens or
 * closes the app's side menu on a tap.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WeborderBaseNew
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        public HomePage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            return true;
        }

        /// <summary>
        /// The app's main page must be a MasterDetailPage; each tap flips its menu between shown
        /// and hidden.
        /// </summary>
        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            (Application.Current.MainPage as MasterDetailPage).IsPresented = !(Application.Current.MainPage as MasterDetailPage).IsPresented;
        }
    }
}
