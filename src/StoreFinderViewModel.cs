/*
 * Drives the store finder screen: on construction it fetches the store list as JSON, adds a
 * tappable pin for each store to the given map, and tries to center the map on the user's
 * location. A store becomes selected either by tapping its pin or, after loading, by matching the
 * home store number saved in Settings. Each such change re-raises the same set of display property
 * names so the bound labels and buttons refresh. Choosing a home store writes it to Settings and
 * broadcasts UpdateLabel so the side menu's store label updates.
 */
using System;
using System.ComponentModel;

using Xamarin.Forms;

using System.Net.Http;
using Newtonsoft.Json;
using System.Net;
using System.Linq;
using System.Collections.Generic;
using System.Timers;
using System.Threading.Tasks;

using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.Geolocator;
using Xamarin.Forms.Maps;
using Plugin.Geolocator.Abstractions;
using Position = Xamarin.Forms.Maps.Position;

namespace WeborderBaseNew
{
    public class StoreFinderViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Read once when the class is first used; when the WEBORDER_STORES_URL environment
        /// variable is unset, the built-in address is used.
        /// </summary>
        static string API_URL = Environment.GetEnvironmentVariable("WEBORDER_STORES_URL") ?? "https://orders.example/shop/api/stores";

        /// <summary>
        /// The map passed to the constructor; pins are added to it, and its visible region is moved
        /// by the commands and by PopulateMap.
        /// </summary>
        Map _map;

        public List<StoreInfo> Stores { get; set; }
        public StoreInfo SelectedStore { get; set; }

		public string StoreName { get { return SelectedStore?.Name ?? ""; } }
		public string StorePhone { get { return SelectedStore?.Phone ?? ""; } }
		/// <summary>
		/// Null-conditional parts concatenate as empty text, so no selection gives an empty string;
		/// Address1 "Street" with City "Town" gives "Street, Town".
		/// </summary>
		public string StoreAddress { get { return SelectedStore?.Address1 + (SelectedStore == null ? "" : ", ") + SelectedStore?.City; } }
        public string StoreHoursToday {
            get {
                if (SelectedStore == null)
                {
                    return "";
                }
                // Picks the first hours entry whose DayOfWeek equals the device's current day.
                // With no entry for today the label is empty; otherwise it reads "Open today"
                // followed by the open and close display texts.
                StoreHoursDetail storeTimesForToday = SelectedStore.StoreHours.FirstOrDefault(x => x.DayOfWeek == DateTime.Now.DayOfWeek);
                if(storeTimesForToday == null)
                {
                    return "";
                }
                return "Open today " + storeTimesForToday.OpenTimeDisplay + " - " + storeTimesForToday.CloseTimeDisplay;
            }
        }
        public string HomeStoreButtonLabel
        {
            get
            {
                if (IsHomeStore)
                {
                    return "Current Home Store";
                }
                else
                {
                    return "Set As Home Store";
                }
            }
        }

        public bool IsStoreSelected { get { return SelectedStore != null; } }
        public bool IsHomeStore
        {
            get
            {
                // With nothing selected the left side becomes -1, and a store matches only when
                // its number equals the saved setting.
                return (SelectedStore?.KeylokNo ?? -1) == Settings.KeylokSetting;
            }
        }
        public bool IsStoreSelectedAndNotHomeStore
        {
            get
            {
                return IsStoreSelected && !IsHomeStore;
            }
        }

        #region Map Commands
        /// <summary>
        /// Each of these getters builds a new Command on every read; this one moves the map to the
        /// currently selected store, framed with a 5-mile radius.
        /// </summary>
        public Command CenterMapOnHomeStore
        {
            get
            {
                return new Command(() =>
                {
					Position storePosition = new Position(SelectedStore.Lat, SelectedStore.Lng);
					_map.MoveToRegion(MapSpan.FromCenterAndRadius(storePosition, Distance.FromMiles(5)));
                });
            }
        }

        public Command SetAsHomeCommand
        {
            get
            {
                return new Command(() =>
                {
                    // Saves the store number, the set flag and the name, then raises changes so
                    // that this view, and the side menu through UpdateLabel, re-read them.
                    Settings.KeylokSetting = SelectedStore.KeylokNo;
                    Settings.IsHomeStoreSet = true;
                    Settings.HomeStoreName = SelectedStore.Name;
                    NotifyPropertyChanged("HomeStoreLabelText");
                    NotifyPropertyChanged("HomeStoreButtonLabel");
                    MessagingCenter.Send(this, "UpdateLabel");
                    NotifyPropertyChanged("StoreName");
                    NotifyPropertyChanged("StorePhone");
                    NotifyPropertyChanged("StoreAddress");
                    NotifyPropertyChanged("StoreHoursToday");
                    NotifyPropertyChanged("IsStoreSelected");
                    NotifyPropertyChanged("IsStoreSelectedAndNotHomeStore");
                    NotifyPropertyChanged("HomeStoreButtonLabel");
                });
            }
        }

        public Command CallCommand
        {
            get
            {
                return new Command(() =>
                {
                    Device.OpenUri(new Uri("tel:" + SelectedStore.Phone));
                });
            }
        }

        public Command NavigateCommand
        {
            get
            {
                return new Command(() =>
                {
                    // Only Android is handled: it opens a geo: URI whose query is the URL-encoded
                    // street line plus Address2, such as "Street Town, ST 00001".
                    var os = Device.RuntimePlatform;
                    if (os == Device.Android)
                    {
                        var navUri = new Uri(string.Format("geo:0,0?q={0}", WebUtility.UrlEncode(SelectedStore.Address1 + " " + SelectedStore.Address2)));
                        Device.OpenUri(navUri);
                    }
                });
            }
        }
        #endregion

        public StoreFinderViewModel(Map pMap)
        {
            _map = pMap;
            // Starts the download without waiting, so the constructor returns before Stores is
            // filled, and the bindings update when the change notifications arrive.
            GetStores();
        }

        /// <summary>
        /// Callers cannot await this. A non-success status, or a request that fails or times out,
        /// leaves Stores null and no pins on the map.
        /// </summary>
        private async void GetStores()
		{
			try
			{
				HttpClient httpClient = new HttpClient();
				HttpResponseMessage response = await httpClient.GetAsync(API_URL);

				if (response.IsSuccessStatusCode)
				{
					// Deserialized with Newtonsoft.Json, which fills StoreInfo members by matching
					// JSON names to property and field names.
					Stores = JsonConvert.DeserializeObject<List<StoreInfo>>(await response.Content.ReadAsStringAsync());
                    NotifyPropertyChanged("Stores");
                    // Pins are added and the map centered before the home store is selected, so
                    // the selection labels fill in only after the location step finishes or fails.
                    await PopulateMap();
                    if (Settings.IsHomeStoreSet)
                    {
                        // If the saved number matches no downloaded store, FirstOrDefault gives
                        // null and every selection label stays empty.
                        SelectedStore = Stores.FirstOrDefault(x => x.KeylokNo == Settings.KeylokSetting);
                        NotifyPropertyChanged("StoreName");
                        NotifyPropertyChanged("StorePhone");
                        NotifyPropertyChanged("StoreAddress");
                        NotifyPropertyChanged("StoreHoursToday");
                        NotifyPropertyChanged("IsStoreSelected");
                        NotifyPropertyChanged("IsStoreSelectedAndNotHomeStore");
                        NotifyPropertyChanged("HomeStoreButtonLabel");
                    }
				}
			}
			catch (Exception)
			{
			}
		}

        private async Task PopulateMap()
        {
            // Each pin carries the store's name and position, which Pin_Clicked uses to find the
            // store again.
            foreach(StoreInfo store in Stores)
            {
				Position storePosition = new Position(store.Lat, store.Lng);
				Pin locationPin = new Pin
				{
                    Type = PinType.Place,
					Position = storePosition,
					Label = store.Name,
					Address = "Tap for more information"
				};

				locationPin.Clicked += Pin_Clicked;
				_map.Pins.Add(locationPin);
            }

			//Center map around the user's position when location is available
			try
			{
				// Permission is requested only when it is not already granted; a request result
				// without the permission key leaves the earlier status in place.
				var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.LocationWhenInUse);
				if (status != PermissionStatus.Granted)
				{
					await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.LocationWhenInUse);

					//Best practice to always check that the key exists
					var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.LocationWhenInUse);
					if (results.ContainsKey(Permission.LocationWhenInUse))
					{
						status = results[Permission.LocationWhenInUse];
					}
				}

				if (status == PermissionStatus.Granted)
				{
					var locator = CrossGeolocator.Current;
					locator.DesiredAccuracy = 100;

					// The cached last position is used first; a fresh fix with a 3-second timeout
					// is requested only when nothing is cached.
					var position = await locator.GetLastKnownLocationAsync();

					// Returns with the pins placed but the map region unchanged.
					if (!locator.IsGeolocationAvailable || !locator.IsGeolocationEnabled)
					{
						return;
					}

					if (position == null)
					{
						position = await locator.GetPositionAsync(TimeSpan.FromSeconds(3), null, true);
					}

					Position userPosition = new Position(position.Latitude, position.Longitude);

					// Shows the user's own marker and frames a 5-mile radius around them.
					_map.IsShowingUser = true;
					_map.MoveToRegion(MapSpan.FromCenterAndRadius(userPosition, Distance.FromMiles(5)));
				}
			}
			catch (Exception)
			{
			}
		}

        //MAP SECTION
		private void Pin_Clicked(object sender, EventArgs e)
		{
			// The lookup is by name and position, so stores sharing a Name resolve to the tapped one.
			var pin = sender as Pin;
			// Matches the label and position against the downloaded list; the pin's coordinates
			// were built from the same Lat and Lng values.
			var storeClickedOn = Stores.First(x => x.Name == pin.Label && pin.Position.Equals(new Position(x.Lat, x.Lng)));
			
			SelectedStore = storeClickedOn;

            NotifyPropertyChanged("StoreName");
            NotifyPropertyChanged("StorePhone");
            NotifyPropertyChanged("StoreAddress");
            NotifyPropertyChanged("StoreHoursToday");
            NotifyPropertyChanged("IsStoreSelected");
            NotifyPropertyChanged("IsStoreSelectedAndNotHomeStore");
            NotifyPropertyChanged("HomeStoreButtonLabel");
		}

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Property names are passed as strings, so renaming a bound property requires changing
        /// every matching call in this class.
        /// </summary>
        protected void NotifyPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
