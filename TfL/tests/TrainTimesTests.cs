/*
 * Checks TrainTimes.Parse on a small document, and checks the name-to-code and name-to-color
 * lookups of LineCodes. In that document Oxford Circus has one P element without T children, and
 * the assertions expect that platform to be left out of Platforms. Platform Code attributes are
 * expected to come out as numbers.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using TfL;
using Xunit;

namespace TfL.Tests
{
    public class TrainTimesTests
    {
        [Fact]
        public void ParseReadsStationsPlatformsAndTrainsInOrder()
        {
            var xml = "<ROOT><Time TimeStamp=\"2026/12/13 10:00:00\"/>" +
                      "<S Code=\"OXC\" N=\"Oxford Circus\">" +
                      "<P N=\"Southbound - Platform 1\" Code=\"1\"><T DE=\"Brixton\" C=\"2:30\"/><T DE=\"Brixton\" C=\"5:00\"/></P>" +
                      "<P N=\"Northbound - Platform 2\" Code=\"2\"/>" +
                      "<P N=\"Northbound - Platform 3\" Code=\"3\"><T DE=\"Walthamstow Central\" C=\"1:05\"/></P>" +
                      "</S>" +
                      "<S Code=\"GPK\" N=\"Green Park\"><P N=\"Southbound - Platform 4\" Code=\"4\"><T DE=\"Brixton\" C=\"4:00\"/></P></S>" +
                      "</ROOT>";

            // ToList makes the lazy Parse read the whole stream.
            var stations = new TrainTimes("Victoria")
                .Parse(new MemoryStream(Encoding.UTF8.GetBytes(xml))).ToList();

            Assert.Equal(new[] { "Oxford Circus", "Green Park" }, stations.Select(s => s.Name));
            Assert.Equal(new[] { "OXC", "GPK" }, stations.Select(s => s.Code));
            Assert.All(stations, s => Assert.Equal("Victoria", s.Line));

            var platforms = stations[0].Platforms;
            // Platform 2 has no trains and is absent, so platforms[1] is Platform 3.
            Assert.Equal(new[] { "Southbound - Platform 1", "Northbound - Platform 3" }, platforms.Select(p => p.Name));
            Assert.Equal(new[] { 1, 3 }, platforms.Select(p => p.Code));
            Assert.Equal(new[] { "Brixton", "Brixton" }, platforms[0].Trains.Select(t => t.Destination));
            // C="2:30" becomes 2 minutes 30 seconds.
            Assert.Equal(new TimeSpan(0, 2, 30), platforms[0].Trains[0].TimeToStation);
            Assert.Equal("Walthamstow Central", platforms[1].Trains.Single().Destination);
            Assert.Equal(new TimeSpan(0, 4, 0), stations[1].Platforms.Single().Trains.Single().TimeToStation);
        }
    }

    public class LineCodesTests
    {
        [Fact]
        public void FromNameNeedsTheExactName()
        {
            Assert.Equal("C", LineCodes.FromName("Central Line"));
            // Only the whole name matches; a shorter form gives an empty string rather than null.
            Assert.Equal("", LineCodes.FromName("Central"));
        }

        [Fact]
        public void ToColorFallsBackOnTheFirstWordThenDarkGray()
        {
            // Circle and Circle Line get one color, which differs from the color of Central Line;
            // a name that matches nothing, such as Crossrail, gets DarkGray.
            Assert.Equal(LineCodes.ToColor("Circle Line"), LineCodes.ToColor("Circle"));
            Assert.NotEqual(LineCodes.ToColor("Central Line"), LineCodes.ToColor("Circle"));
            Assert.Equal(System.Windows.Media.Colors.DarkGray, LineCodes.ToColor("Crossrail"));
        }
    }
}
