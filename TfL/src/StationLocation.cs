/*
 * Reads station coordinates from a waypoint XML document, turning each wpt element's lat, lon and
 * desc attributes into a StationLocation. The file overload opens a shared read-only stream and
 * passes it to the stream overload.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace TfL
{
    public class StationLocation
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string Name { get;set; }

        public static StationLocation[] Load(string file)
        {
            using (var stream = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return Load(stream);
            }
        }

        public static StationLocation[] Load(Stream stream)
        {
            var doc = XDocument.Load(stream);
            var ns = XNamespace.Get("");
            // Parsing uses the invariant culture, so a value like 51.5 reads the same under any
            // locale. A missing attribute throws once ToArray enumerates the query.
            var stationLocations = doc.Descendants(ns + "wpt").Select(station => new StationLocation
            {
                Latitude = double.Parse(station.Attribute("lat").Value, CultureInfo.InvariantCulture),
                Longitude = double.Parse(station.Attribute("lon").Value, CultureInfo.InvariantCulture),
                Name = station.Attribute("desc").Value
            });
            return stationLocations.ToArray();
        }
    }
}
