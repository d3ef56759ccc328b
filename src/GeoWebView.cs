using Xamarin.Forms;

namespace WeborderBaseNew
{
    /// <summary>
    /// The ordering site's web view; its own type lets a platform renderer answer the site's
    /// location requests.
    /// </summary>
    public class GeoWebView : WebView
    {
    }
}
