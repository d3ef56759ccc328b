using Xamarin.Forms;

namespace WeborderBaseNew
{
    /// <summary>
    /// The application that a phone's platform project loads; it opens on the side-menu page.
    /// </summary>
    public class App : Application
    {
        public App()
        {
            MainPage = new MainPage();
        }
    }
}
