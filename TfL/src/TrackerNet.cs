/*
 * Entry point that hands out feed objects built from a shared base URL and namespace, and looks up
 * station coordinates from an embedded waypoint resource. Each feed property or method creates a
 * new feed on every access, so a change to Url affects only feeds created afterwards.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;

namespace TfL
{
    public class TrackerNet
    {
        public TrackerNet(string url,string ns)
        {
            Url = url;
            Ns = ns;
        }

        public TrackerNet()
        {
            Url = "http://cloud.tfl.gov.uk/TrackerNet/";
            Ns = "http://webservices.lul.co.uk/";
        }

        public string Url { get; set; }

        public string Ns { get; private set; }

        public StationStatusFeed StationStatus
        {
            get
            {
                return new StationStatusFeed(Url, Ns);
            }
        }

        public LineStatusFeed LineStatus
        {
            get
            {
                return new LineStatusFeed(Url, Ns);
            }
        }

        public TrainTimesFeed TrainTimes(string line)
        {
            return new TrainTimesFeed(Url, "", line);
        }

        public StationTrainTimesFeed StationArrivals(string station)
        {
            return new StationTrainTimesFeed(Url, "", station);
        }

        public StationNameFeed StationNames
        {
            get
            {
                return new StationNameFeed(Url, "");
            }
        }

        /// <summary>
        /// Reloads and parses the embedded resource on each call. It returns the first location
        /// whose name contains the upper-cased query, or null when none does. Matching is by
        /// substring, so a short query can hit a longer name.
        /// </summary>
        public StationLocation StationCoordinates(string station)
        {
            var assembly = Assembly.GetExecutingAssembly();

            var locations = StationLocation.Load(assembly.GetManifestResourceStream("TfL.LondonUnderground.xml"));
            return locations
                .Where(loc => loc.Name.Contains(station.ToUpper()))
                .FirstOrDefault();
        }
    }
}
