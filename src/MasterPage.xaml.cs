/*
 * Builds the side-menu page from its compiled XAML, then gives it a new MasterPageViewModel as
 * binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WeborderBaseNew
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterPage : ContentPage
    {
        public MasterPage()
        {
            InitializeComponent();
            BindingContext = new MasterPageViewModel();
        }
    }
}
