// The start, doing only the phone's part as the platform project's MainActivity would: the phone
// stand-in loads the app, and this prints the page shown and the side menu. Given an entry's
// title, it taps that entry and prints the page then shown. Alerts are answered on standard input.
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;

using Xamarin.Forms;
using Xamarin.Forms.Maps;

using WeborderBaseNew;

Phone.Phone.AnswerAlert = alert =>
{
    Console.WriteLine($"Alert \"{alert.Title}\": {alert.Message} [{alert.Accept}/{alert.Cancel}]");
    return alert.Accept != null && Console.ReadLine()?.Trim() == alert.Accept;
};
Phone.Phone.Init();
var app = new App();
Phone.Phone.LoadApplication(app);

var mainPage = (MainPage)app.MainPage;
var masterPage = (MasterPage)mainPage.Master;
PrintShown();
Console.WriteLine("Side menu:");
foreach (MasterPageItem item in masterPage.listView.ItemsSource)
{
    Console.WriteLine("  " + item.Title);
}
Console.WriteLine("Home store: " + masterPage.Descendants().OfType<Label>().Last().Text);

if (args.Length > 0)
{
    masterPage.listView.SelectedItem = masterPage.listView.ItemsSource.Cast<MasterPageItem>().First(item => item.Title == args[0]);
    PrintShown();
}

void PrintShown()
{
    var page = ((NavigationPage)mainPage.Detail).CurrentPage;
    Console.WriteLine("Shown: " + page.Title);
    var web = page.Descendants().OfType<WebView>().FirstOrDefault();
    var hybrid = page.Descendants().OfType<HybridWebView>().FirstOrDefault();
    var address = (web?.Source as UrlWebViewSource)?.Url ?? hybrid?.Uri;
    if (address != null)
    {
        Console.WriteLine("  " + address);
    }
    if (page.BindingContext is StoreFinderViewModel stores)
    {
        var clock = Stopwatch.StartNew();
        while (stores.Stores == null && clock.Elapsed < TimeSpan.FromSeconds(10))
        {
            Thread.Sleep(50);
        }
        foreach (var store in stores.Stores ?? new())
        {
            Console.WriteLine($"  {store.Name}: {store.Address1}, {store.Address2}, {store.Phone}");
        }
    }
}
