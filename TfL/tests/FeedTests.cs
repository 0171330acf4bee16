/*
 * Runs each TrackerNet feed through StandIn against a TrackerNetServer on loopback that serves a
 * copy of the sample data. Most tests subscribe, poll once and wait with StandIn.Receive for a set
 * number of values. Receive also returns anything that arrives within 300 ms after that. Status
 * feeds send null before their list, which is why the count is 2 and the list is read at index 1.
 * The last test drives the repeating Poll overload and edits a data file while polling runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace TfL.Tests
{
    /// <summary>
    /// Each feed job through TrackerNet, against the stand-in server and its sample data.
    /// </summary>
    public class FeedTests
    {
        [Fact]
        public void LineStatusParsesEveryLineAndIncidentsOnlyTheDisruptedOnes()
        {
            using (var standIn = new StandIn())
            {
                var feed = standIn.TrackerNet.LineStatus;
                // Count 2 covers the leading null and then the list.
                var received = StandIn.Receive(feed, 2, () => feed.Poll());

                Assert.Null(received[0]);
                var lines = received[1];
                // The count of 11 and the names checked below come from the sample LineStatus.xml,
                // so changing that file changes these expectations.
                Assert.Equal(11, lines.Count);
                Assert.Equal("Bakerloo", lines[0].Line.Name);
                var district = lines.Single(l => l.Line.Name == "District");
                Assert.Equal("Minor Delays", district.Status.Description);
                Assert.Equal("Line", district.Status.StatusType.Description);
                Assert.StartsWith("Minor delays between Earl's Court", district.StatusDetails);
                Assert.Equal("From Earl's Court to Wimbledon", district.BranchDisruptions.Single().ToString());

                // Under IncidentsOnly the server drops every entry whose Status has CssClass
                // GoodService; in the sample data that leaves District and Northern.
                var incidents = standIn.TrackerNet.LineStatus.IncidentsOnly;
                // Index 1 skips the null that comes before the list.
                var disrupted = StandIn.Receive(incidents, 2, () => incidents.Poll())[1];
                Assert.Equal(new[] { "District", "Northern" }, disrupted.Select(l => l.Line.Name));
            }
        }

        [Fact]
        public void StationStatusSendsNullThenTheListAndIncidentsOnly()
        {
            using (var standIn = new StandIn())
            {
                var feed = standIn.TrackerNet.StationStatus;
                var received = StandIn.Receive(feed, 2, () => feed.Poll());

                Assert.Null(received[0]);
                Assert.Equal(new[] { "Oxford Circus", "Bank", "Victoria" }, received[1].Select(s => s.Station.Name));
                Assert.Equal("Closed", received[1][0].Status.Description);

                var incidents = standIn.TrackerNet.StationStatus.IncidentsOnly;
                // Victoria is the entry removed here, so its Status in the sample
                // StationStatus.xml carries CssClass GoodService.
                var open = StandIn.Receive(incidents, 2, () => incidents.Poll())[1];
                Assert.Equal(new[] { "Oxford Circus", "Bank" }, open.Select(s => s.Station.Name));
                Assert.Equal("No step-free access: the lifts are out of service.", open[1].StatusDetails);
            }
        }

        [Fact]
        public void TrainTimesGivesTheStationsPlatformsAndTrainsOfOneLine()
        {
            using (var standIn = new StandIn())
            {
                var feed = standIn.TrackerNet.TrainTimes("Victoria");
                // TrainTimes sends one value per station rather than a null and a list, so 3 is
                // the number of S elements in the sample PredictionSummary file the feed requests.
                var stations = StandIn.Receive(feed, 3, () => feed.Poll());

                Assert.Equal(new[] { "Green Park", "Oxford Circus", "Warren Street" }, stations.Select(s => s.Name));
                Assert.All(stations, s => Assert.Equal("Victoria", s.Line));
                var greenPark = stations[0];
                Assert.Equal("GPK", greenPark.Code);
                Assert.Equal(new[] { "Northbound - Platform 3", "Southbound - Platform 4" }, greenPark.Platforms.Select(p => p.Name));
                // Platforms[1] is Southbound Platform 4, and its two trains are 2 and 4 minutes
                // away.
                Assert.Equal(new[] { new TimeSpan(0, 2, 0), new TimeSpan(0, 4, 0) }, greenPark.Platforms[1].Trains.Select(t => t.TimeToStation));
                Assert.Equal("Brixton", greenPark.Platforms[1].Trains[0].Destination);
            }
        }

        [Fact]
        public void StationArrivalsGivesOneStationFromEachOfItsLines()
        {
            using (var standIn = new StandIn())
            {
                var feed = standIn.TrackerNet.StationArrivals("Oxford Circus");
                // One value arrives per line serving the station. The lines are sorted before
                // comparing, so the test does not depend on the order the values arrive in.
                var arrivals = StandIn.Receive(feed, 3, () => feed.Poll());

                Assert.All(arrivals, a => Assert.Equal("Oxford Circus", a.Name));
                Assert.Equal(new[] { "Bakerloo", "Central Line", "Victoria" }, arrivals.Select(a => a.Line).OrderBy(l => l));
                Assert.Equal(3, arrivals.Single(a => a.Line == "Central Line").Platforms[1].Trains.Count);

                // The test expects Station to retarget this same feed, so that the next Poll gives
                // a single value for Bond Street on one line.
                feed.Station("Bond Street");
                var bondStreet = StandIn.Receive(feed, 1, () => feed.Poll()).Single();
                Assert.Equal("Bond Street", bondStreet.Name);
                Assert.Equal("Central Line", bondStreet.Line);
            }
        }

        [Fact]
        public void StationNamesGivesEachNameOnce()
        {
            using (var standIn = new StandIn())
            {
                var feed = standIn.TrackerNet.StationNames;
                // Seven distinct names are expected. Any duplicate arriving within Receive's extra
                // 300 ms would also be returned and would make the comparison with the sorted list
                // fail.
                var names = StandIn.Receive(feed, 7, () => feed.Poll());

                Assert.Equal(
                    new[] { "Baker Street", "Bond Street", "Green Park", "Oxford Circus", "Piccadilly Circus", "Tottenham Court Road", "Warren Street" },
                    names.Select(n => n.Name).OrderBy(n => n));
            }
        }

        [Fact]
        public void PollKeepsPollingUntilTheTokenIsCancelled()
        {
            using (var standIn = new StandIn())
            {
                var feed = standIn.TrackerNet.LineStatus;
                var lists = new List<List<LineStatus>>();
                var first = new ManualResetEventSlim();
                var changed = new ManualResetEventSlim();
                var tokenSource = new CancellationTokenSource();
                using (feed.Subscribe(list =>
                {
                    // Nulls are skipped, so lists holds only complete rounds and list[0] is always
                    // a line.
                    if (list == null) return;
                    // The lock guards lists, because the checks below also read it.
                    lock (lists) lists.Add(list);
                    first.Set();
                    if (list[0].Status.Description == "Part Suspended") changed.Set();
                }))
                {
                    // Polls every 100 ms until the token is cancelled.
                    feed.Poll(tokenSource.Token, 100);
                    Assert.True(first.Wait(TimeSpan.FromSeconds(10)), "the first round never arrived");
                    Assert.Equal("Good Service", lists[0][0].Status.Description);
                    var file = Path.Combine(standIn.Data, "LineStatus.xml");
                    // The server reads its files again on each request, so rewriting the copied
                    // file changes the first line's status on a later round.
                    File.WriteAllText(file, File.ReadAllText(file).Replace("Description=\"Good Service\"", "Description=\"Part Suspended\""));

                    Assert.True(changed.Wait(TimeSpan.FromSeconds(10)), "the changed file never arrived");
                    tokenSource.Cancel();
                    // 300 ms lets a round already under way finish. At a 100 ms period, another
                    // 500 ms with no new list shows that polling has stopped.
                    Thread.Sleep(300);
                    int count;
                    lock (lists) count = lists.Count;
                    Thread.Sleep(500);
                    lock (lists) Assert.Equal(count, lists.Count);
                }
            }
        }
    }
}
