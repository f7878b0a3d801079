using System.Linq;
using System.Xml.Linq;
using Xunit;
using static ZalveFen.Tests.EmbeddedXaml;

namespace ZalveFen.Tests
{
    /// <summary>
    /// What the sliders' and tanks' code takes for granted in their looks.
    /// </summary>
    public class SlidersAndTanksTests
    {
        /// <summary>
        /// Slider's Orientation defaults to Horizontal and the code loads the horizontal file only on
        /// a change to Horizontal, so the vertical file's style must set Vertical and the horizontal
        /// one must not. TickPlacement indexes gridRoot's columns (vertical) or rows (horizontal) 0
        /// and 2.
        /// </summary>
        [Theory]
        [InlineData("FaderSlider", true)]
        [InlineData("FaderHorizontal", false)]
        [InlineData("SimpleSlider", true)]
        [InlineData("SimpleHorizontal", false)]
        [InlineData("SphericalSlider", true)]
        [InlineData("SphericalHorizontal", false)]
        [InlineData("TrenchedSlider", true)]
        [InlineData("TrenchedHorizontal", false)]
        public void SliderFileMatchesItsOrientation(string name, bool vertical)
        {
            XElement root = Load("ZalveFen.Sliders." + name);
            XElement style = Keyed(root, "ctlStyle");
            bool setsVertical = style.Elements().Any(e => (string)e.Attribute("Property") == "Orientation"
                                                          && (string)e.Attribute("Value") == "Vertical");
            Assert.Equal(vertical, setsVertical);

            string definition = vertical ? "ColumnDefinition" : "RowDefinition";
            Assert.Equal(3, Named(root, "gridRoot").Elements().SelectMany(e => e.Elements()).Count(e => e.Name.LocalName == definition));
        }

        /// <summary>
        /// The code sets only the fluid's Height, so the fluid rises from the bottom only when it is
        /// bottom-aligned.
        /// </summary>
        [Theory]
        [InlineData("CutawayTank")]
        [InlineData("CylinderTank")]
        [InlineData("FunnelTank")]
        [InlineData("IndicatorTank")]
        [InlineData("LadderTank")]
        [InlineData("MixingTank")]
        [InlineData("VesselTank")]
        public void TankFluidIsBottomAligned(string name)
        {
            Assert.Equal("Bottom", (string)Named(Load("ZalveFen.Tanks." + name), "PART_FluidRegion").Attribute("VerticalAlignment"));
        }
    }
}
