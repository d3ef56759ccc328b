/*
 * Shows an ordering web view whose view model is built with or without an item ID, and turns the
 * hardware back button into web history navigation.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WeborderBaseNew
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OrderPage : ContentPage
    {
        public OrderPage()
        {
			InitializeComponent();
            this.BindingContext = new ViewModels.OrderPageViewModel();
        }

        public OrderPage(string pItemID)
        {
            InitializeComponent();
            this.BindingContext = new ViewModels.OrderPageViewModel(pItemID);
        }
        protected override bool OnBackButtonPressed()
        {
            // With no history, or before the view exists, the press does nothing at all.
            if (OrderingWebView != null && OrderingWebView.CanGoBack)
            {
                OrderingWebView.GoBack();
            }
            //true will disable back button
            return true;
        }
    }
}
