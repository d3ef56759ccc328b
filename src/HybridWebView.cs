using System;

using Xamarin.Forms;

namespace WeborderBaseNew
{
    /// <summary>
    /// A web view whose page can call back into the app: the platform's web bridge hands what the
    /// page sends to InvokeAction, which runs the registered action.
    /// </summary>
    public class HybridWebView : View
    {
        Action<string> _action;

        public static readonly BindableProperty UriProperty = BindableProperty.Create(nameof(Uri), typeof(string), typeof(HybridWebView), default(string));

        public string Uri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }

        public void RegisterAction(Action<string> callback)
        {
            _action = callback;
        }

        public void InvokeAction(string data)
        {
            _action?.Invoke(data);
        }
    }
}
