/*
 * Checks that there is one city per number and that connecting two cities stores one length, seen
 * from both ends.
 */
using gaf.genCore.examples;
using Xunit;

namespace gaf.genCore.tests
{
    public class CityTests
    {
        [Fact]
        public void ForNumberGivesOneInstancePerNumber()
        {
            Assert.Same(City.ForNumber(100), City.ForNumber(100));
            Assert.NotSame(City.ForNumber(100), City.ForNumber(101));
        }

        [Fact]
        public void ConnectToStoresOneLengthOnBothSidesBelowAnyPathThroughAThirdCity()
        {
            City a = City.ForNumber(200), b = City.ForNumber(201), via = City.ForNumber(202);
            Assert.False(a.IsConnected(b));
            // Before a connection there is no stored length to read.
            Assert.Throws<System.NullReferenceException>(() => a.DistanceTo(b));

            Assert.Equal(50, a.ConnectTo(b, 50));
            Assert.True(b.IsConnected(a));
            Assert.Equal(50, b.DistanceTo(a));

            Assert.Equal(40, via.ConnectTo(a, 40));
            // The reported length is below 90, the path through a, and both cities report the same
            // value.
            int length = b.ConnectTo(via, 300);
            Assert.True(length < 50 + 40);
            Assert.Equal(length, via.DistanceTo(b));
            Assert.Equal(length, b.DistanceTo(via));
        }
    }
}
