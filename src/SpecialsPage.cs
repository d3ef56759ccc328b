/*
 * Shows a specials page from its XAML and swallows every back button press, so the page cannot be
 * left that way.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WeborderBaseNew
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SpecialsPage : ContentPage
	{
		public SpecialsPage ()
		{
			InitializeComponent ();
		}
        protected override bool OnBackButtonPressed()
        {
            //true will disable back button
            return true;
        }
    }
}
