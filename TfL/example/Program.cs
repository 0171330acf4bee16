using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;

namespace TfL.Example
{
    /// <summary>
    /// Prints what TrackerNet tells of the lines and of one station: Example BASE-URL STATION
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: Example BASE-URL STATION");
                Environment.Exit(2);
            }
            var tfl = new TrackerNet(args[0], "http://webservices.lul.co.uk/");
            var station = args[1];

            Console.WriteLine("Line status:");
            Print(Latest(tfl.LineStatus));

            Console.WriteLine("Station incidents:");
            Print(Latest(tfl.StationStatus.IncidentsOnly));

            Console.WriteLine("Station names:");
            var names = tfl.StationNames;
            Print(Gather(names, () => names.Poll()));

            Console.WriteLine("Arrivals at {0}:", station);
            var arrivals = tfl.StationArrivals(station);
            Print(Gather(arrivals, () => arrivals.Poll()));

            var location = tfl.StationCoordinates(station);
            Console.WriteLine(location == null
                ? string.Format("No coordinates for {0}", station)
                : string.Format("{0} is at {1}, {2}", location.Name, location.Latitude, location.Longitude));
        }

        /// <summary>
        /// Polls a status feed once and waits for its list; the feed sends null before each list.
        /// </summary>
        private static List<T> Latest<T>(ITrackerNetFeed<List<T>> feed)
        {
            var list = feed.Where(value => value != null).FirstAsync().Timeout(TimeSpan.FromSeconds(10)).ToTask();
            feed.Poll();
            return list.Result;
        }

        /// <summary>
        /// Polls once and gathers what comes within two seconds: the feeds that poll every line never end.
        /// </summary>
        private static IList<T> Gather<T>(IObservable<T> feed, Action poll)
        {
            var all = feed.TakeUntil(Observable.Timer(TimeSpan.FromSeconds(2))).ToList().ToTask();
            poll();
            return all.Result;
        }

        private static void Print<T>(IEnumerable<T> values)
        {
            foreach (var value in values)
            {
                Console.WriteLine("  {0}", value);
            }
        }
    }
}
