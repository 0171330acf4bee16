/*
 * Checks the lookup of station positions by name and the loading of a station file whose wpt
 * elements give lat, lon and a desc that becomes Name.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace TfL.Tests
{
    public class StationCoordinatesTests
    {
        [Fact]
        public void FindsAStationByPartOfItsNameInAnyCase()
        {
            var tfl = new TrackerNet();

            // A partial name in mixed case still matches OXFORD CIRCUS; a name with no match gives
            // null rather than an exception.
            var location = tfl.StationCoordinates("oXford circ");

            Assert.Equal("OXFORD CIRCUS", location.Name);
            Assert.Equal(51.5152, location.Latitude);
            Assert.Equal(-0.1415, location.Longitude);
            Assert.Null(tfl.StationCoordinates("Atlantis"));
        }

        [Fact]
        public void LoadsAStationFileThatAnotherReaderHasOpen()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "<gpx><wpt lat=\"51.5133\" lon=\"-0.0886\" desc=\"BANK\" /></gpx>");
            // The file is held open for reading while Load runs, so Load has to open it with
            // sharing that allows another reader.
            using (File.OpenRead(file))
            {
                Assert.Equal("BANK", StationLocation.Load(file).Single().Name);
            }
            File.Delete(file);
        }
    }
}
