using System.Linq;
using System.Xml.Linq;
using Xunit;
using static ZalveFen.Tests.EmbeddedXaml;

namespace ZalveFen.Tests
{
    /// <summary>
    /// The lamps and LED displays look their parts up with "as" inside try/catch, so a part of the
    /// wrong type, or a lit part not painted with LEDBrush, fails silently at run time.
    /// </summary>
    public class IndicatorsAndLEDDisplaysTests
    {
        static XElement[] NamedParts(string styleName)
        {
            return Load(styleName).Descendants().Where(e => e.Attribute(X + "Name") != null).ToArray();
        }

        [Theory]
        [InlineData("ZalveFen.Indicators.PanelIndicator", "PART_LED", "LEDLight")]
        [InlineData("ZalveFen.Indicators.TowerIndicatorThreeState", "PART_State1 PART_State2 PART_State3", "LEDLight")]
        [InlineData("ZalveFen.Indicators.TowerIndicatorFiveState", "PART_State1 PART_State2 PART_State3 PART_State4 PART_State5", "LEDLight")]
        [InlineData("ZalveFen.LEDDisplays.LEDPanelSevenSegment", "stpDisplay", "StackPanel")]
        [InlineData("ZalveFen.LEDDisplays.LEDPanelSixteenSegment", "stpDisplay", "StackPanel")]
        [InlineData("ZalveFen.LEDDisplays.LEDPanelFiveBySevenMatrix", "stpDisplay", "StackPanel")]
        public void PartsAreOfTheTypeTheCodeCastsTo(string styleName, string parts, string type)
        {
            var named = NamedParts(styleName);
            foreach (string part in parts.Split(' '))
                Assert.Equal(type, named.Single(e => (string)e.Attribute(X + "Name") == part).Name.LocalName);
        }

        [Theory]
        [InlineData("ZalveFen.LEDDisplays.LEDLight", 1)]
        [InlineData("ZalveFen.LEDDisplays.SevenSegmentLEDDisplay", 8)]
        [InlineData("ZalveFen.LEDDisplays.SixteenSegmentLEDDisplay", 17)]
        [InlineData("ZalveFen.LEDDisplays.FiveBySevenMatrix", 35)]
        public void EveryLitPartIsFilledWithLEDBrush(string styleName, int count)
        {
            // The code only sets these parts' Opacity: the fill is what lights.
            var named = NamedParts(styleName);
            Assert.Equal(count, named.Length);
            Assert.All(named, e => Assert.Equal("{TemplateBinding LEDBrush}", (string)e.Attribute("Fill")));
        }
    }
}
