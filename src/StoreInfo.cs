/*
 * One store as returned by the store list request, holding its contact details, position, weekly
 * hours and a command that dials its phone number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Xamarin.Forms;

namespace WeborderBaseNew
{
    public class StoreInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// A public field; Newtonsoft.Json fills public fields as well as properties, and
        /// StoreHoursToday in the finder searches it by day.
        /// </summary>
        public List<StoreHoursDetail> StoreHours;

        public StoreInfo() { }

        public int KeylokNo {get;set;}
        public bool AcceptingOrders {get;set;}
        public int Status {get;set;}
        public string FullName {get;set;}
        public string Name {get;set;}
        public string Address1 {get;set;}
        public string Apt {get;set;}
        public string City {get;set;}
        public string State {get;set;}
        public string Zip {get;set;}
        public string Phone {get;set;}
        public double Lat {get;set;}
        public double Lng {get;set;}
        public bool AcceptsDelivery {get;set;}
        /// <summary>
        /// Computed on every read and not set from JSON; City "Town", State "ST" and Zip "00001"
        /// give "Town, ST 00001".
        /// </summary>
        public string Address2 => City + ", " + State + " " + Zip;

        public Command CallTappedStoreCommand
        {
            get
            {
                // Opens a tel: URI built from this store's Phone, and each read of the property
                // builds a new Command.
                return new Command(() =>
                {
                    Device.OpenUri(new Uri("tel:" + Phone));
                });
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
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
