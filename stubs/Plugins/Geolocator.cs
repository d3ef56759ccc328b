// Stand-in for the Xam.Plugin.Geolocator package, which NuGet does not serve here, and for the
// phone's GPS: the fix is what the driver (example or test) sets in Fix; with none, a request
// for a position times out.
using System;
using System.Threading;
using System.Threading.Tasks;

using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }
}

namespace Plugin.Geolocator
{
    public class CrossGeolocator
    {
        public static CrossGeolocator Current { get; } = new CrossGeolocator();

        public Position Fix { get; set; }
        public double DesiredAccuracy { get; set; }
        public bool IsGeolocationAvailable => true;
        public bool IsGeolocationEnabled => true;

        public Task<Position> GetLastKnownLocationAsync()
        {
            return Task.FromResult(Fix);
        }

        public Task<Position> GetPositionAsync(TimeSpan? timeout, CancellationToken? token, bool includeHeading)
        {
            if (Fix == null)
            {
                throw new TimeoutException("No position within " + timeout);
            }
            return Task.FromResult(Fix);
        }
    }
}
