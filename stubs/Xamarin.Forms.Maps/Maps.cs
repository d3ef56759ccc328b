// Stand-in for the Xamarin.Forms.Maps package, which NuGet does not serve here, and for the
// phone's map renderer: only the members the app calls, plus the renderer's side (a tapped pin
// raises Clicked; the region the map was last moved to can be read).
using System;
using System.Collections.Generic;

namespace Xamarin.Forms.Maps
{
    public enum PinType { Generic, Place, SavedPin, SearchResult }

    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public struct Distance
    {
        const double MetersPerMile = 1609.344;

        Distance(double meters)
        {
            Meters = meters;
        }

        public double Meters { get; }
        public double Miles => Meters / MetersPerMile;

        public static Distance FromMiles(double miles) => new Distance(miles * MetersPerMile);
    }

    public class MapSpan
    {
        MapSpan(Position center, Distance radius)
        {
            Center = center;
            Radius = radius;
        }

        public Position Center { get; }
        public Distance Radius { get; }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius) => new MapSpan(center, radius);
    }

    public class Pin
    {
        public PinType Type { get; set; }
        public Position Position { get; set; }
        public string Label { get; set; }
        public string Address { get; set; }

        public event EventHandler Clicked;

        /// <summary>The renderer's side: the user tapped this pin.</summary>
        public void SendTap() => Clicked?.Invoke(this, EventArgs.Empty);
    }

    public class Map : View
    {
        public IList<Pin> Pins { get; } = new List<Pin>();
        public bool IsShowingUser { get; set; }

        /// <summary>The region the map was last moved to; null until it is moved.</summary>
        public MapSpan VisibleRegion { get; private set; }

        public void MoveToRegion(MapSpan mapSpan) => VisibleRegion = mapSpan;
    }
}
