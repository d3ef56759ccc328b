/*
 * Loyalty screen that only loads its XAML layout and returns true from the back-button override,
 * so hardware back does nothing here.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace WeborderBaseNew
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoyaltyPage : ContentPage
    {
        public LoyaltyPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
