/*
 * Shows the menu inside a hybrid web view that sends item IDs back to native code, asks the user
 * to confirm, and then hands the ID to MenuPageViewModel.LaunchOrdering. On appearing, it warns
 * once when no home store is set, and it blocks the back button.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WeborderBaseNew
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ContentPage
    {
        public MenuPage()
        {
            InitializeComponent();
            BindingContext = new MenuPageViewModel();

            // The string passed in from the web content is treated as the item ID to order.
            hybridWebView.RegisterAction(data => ConfirmSelectionAndLaunchOrdering(data));
        }

        protected async void ConfirmSelectionAndLaunchOrdering(string pItemID)
        {
            bool answer = await DisplayAlert("", "Would you like to order this item?", "Yes", "No");
            if (answer)
            {
                (BindingContext as MenuPageViewModel).LaunchOrdering(pItemID);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            MenuPageViewModel mpVM = ((MenuPageViewModel)BindingContext);
            if (mpVM.NoHomeStore && !mpVM.AlreadyNagged)
            {
                // The flag is set before the alert, and it lives on the view model, so later
                // appearances of this page skip the warning.
                mpVM.AlreadyNagged = true;
                DisplayAlert(mpVM.WelcomeTitle, "Right now, you're seeing a default menu.  Please set your Home Store to see your location's menu.", "OK");
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the hardware back button does not
            // leave this page.
            return true;
        }
    }
}
