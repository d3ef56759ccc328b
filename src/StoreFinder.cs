/*
 * Code-behind for a tabbed store-finder page that binds a view model built around its map. Tapping
 * a listed store asks for confirmation before making it the home store and recentering the map.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

using Plugin.Geolocator;
using Plugin.Settings;
using Plugin.Permissions;

using Plugin.Settings.Abstractions;

using Newtonsoft.Json;

namespace WeborderBaseNew
{
	public partial class StoreFinder : TabbedPage
	{
		public StoreFinder()
		{
			InitializeComponent();
         // MapOfStores comes from the XAML, so it exists only after InitializeComponent has run.
         BindingContext = new StoreFinderViewModel(MapOfStores);
		}


		private async void listView_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			var vm = (StoreFinderViewModel)BindingContext;
			var store = (StoreInfo)e.Item;
			var result = await DisplayAlert("", string.Format("Set {0} as your home store?", store.Name), "Yes", "No");
			if(result == true)
			{
				vm.SelectedStore = store;
				vm.SetAsHomeCommand.Execute(null);
				vm.CenterMapOnHomeStore.Execute(null);
			}
		}


		protected override bool OnBackButtonPressed()
		{
			// Returning true marks the back press as handled, so the page stays open.
			return true;
		}
	}

}
