using Xunit;

namespace TfL.Tests
{
    public class StationCoordinatesTests
    {
        [Fact]
        public void FindsAStationByPartOfItsNameInAnyCase()
        {
            var tfl = new TrackerNet();

            var location = tfl.StationCoordinates("oXford circ");

            Assert.Equal("OXFORD CIRCUS", location.Name);
            Assert.Equal(51.5152, location.Latitude);
            Assert.Equal(-0.1415, location.Longitude);
            Assert.Null(tfl.StationCoordinates("Atlantis"));
        }
    }
}
