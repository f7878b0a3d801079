using ZalveFen.Common.HelperClasses;
using Xunit;

namespace ZalveFen.Tests
{
    /// <summary>
    /// The scaling the dial gauges rest on: a value's needle angle, the tick labels written from
    /// Minimum and Maximum, and the angle of a point about an origin.
    /// </summary>
    public class GenericHelperClassTests
    {
        [Fact]
        public void RotationAngleScalesTheValueOverTheGaugeSweep()
        {
            // SimpleGauge's sweep, over a range that does not start at zero
            Assert.Equal(0, GenericHelperClass.GetRotationAngle(179.952504038772, 200, 100, 100), 9);
            Assert.Equal(179.952504038772 / 4, GenericHelperClass.GetRotationAngle(179.952504038772, 200, 100, 125), 9);
            Assert.Equal(179.952504038772, GenericHelperClass.GetRotationAngle(179.952504038772, 200, 100, 200), 9);
        }

        [Fact]
        public void TickStringsSpanTheRangeInElevenLabels()
        {
            Assert.Equal("0;10;20;30;40;50;60;70;80;90;100", GenericHelperClass.CreateTickStrings(0, 100, 11));
            Assert.Equal("-50;-40;-30;-20;-10;0;10;20;30;40;50", GenericHelperClass.CreateTickStrings(-50, 50, 11));
        }

        [Fact]
        public void TickStringsRoundToMoreDigitsForASmallRange()
        {
            Assert.Equal("0;0.17;0.33;0.5", GenericHelperClass.CreateTickStrings(0, 0.5, 4));
            Assert.Equal("0;0.017;0.033;0.05", GenericHelperClass.CreateTickStrings(0, 0.05, 4));
        }

        [Fact]
        public void TickStringsRefuseAReversedRangeOrNoTicks()
        {
            Assert.Equal("invalid args", GenericHelperClass.CreateTickStrings(10, 0, 11));
            Assert.Equal("invalid args", GenericHelperClass.CreateTickStrings(0, 10, 0));
        }

        [Theory]
        [InlineData(1, 1, 45)]
        [InlineData(-1, 1, 135)]
        [InlineData(-1, -1, 225)]
        [InlineData(1, -1, 315)]
        [InlineData(0, 1, 90)]
        [InlineData(-1, 0, 180)]
        [InlineData(0, -1, 270)]
        [InlineData(1, 0, 0)]
        [InlineData(0, 0, 0)]
        public void PointToAngleGivesEachQuadrantAndAxis(double x, double y, double expected)
        {
            Assert.Equal(expected, GenericHelperClass.PointToAngle(x, y), 9);
        }
    }
}
