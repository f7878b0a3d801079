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
        /// WPF's Track moves the thumb's centre from half the thumb's length to the track's length less
        /// that (SimpleSlider's code adds a margin of 2 on PART_Track), while VPTickBar spreads its
        /// numbers over its whole length and its ticks over all but ReservedSpace: each tick bar has no
        /// ReservedSpace and is inset by that much, and the track's column or row holds a sized thumb.
        /// </summary>
        [Fact]
        public void SliderScalesSpanTheThumbsTravel()
        {
            foreach (string look in new[] { "Fader", "Simple", "Spherical", "Trenched" })
                foreach (string name in new[] { look + "Slider", look + "Horizontal" })
                {
                    XElement root = Load("ZalveFen.Sliders." + name);
                    bool vertical = name.EndsWith("Slider");
                    XElement thumb = root.Descendants(Presentation + "Thumb").Single();
                    double inset = (double)thumb.Attribute(vertical ? "Height" : "Width") / 2 + (look == "Simple" ? 2 : 0);
                    foreach (string bar in new[] { "TopTick", "BottomTick" })
                    {
                        Assert.Null(Named(root, bar).Attribute("ReservedSpace"));
                        Assert.Equal(vertical ? "0," + inset : inset + ",0", (string)Named(root, bar).Attribute("Margin"));
                    }
                    XElement track = Named(root, "gridRoot").Elements().SelectMany(e => e.Elements()).ElementAt(1);
                    Assert.True(((double?)track.Attribute(vertical ? "MinWidth" : "MinHeight") ?? 0) >= ((double?)thumb.Attribute(vertical ? "Width" : "Height") ?? 0));
                }
        }

        /// <summary>
        /// VPTickBar numbers every tick when the range is a whole number of TickFrequency steps and
        /// only the ends otherwise; a fractional frequency still makes whole steps.
        /// </summary>
        [Fact]
        public void TickNumbersCountTheWholeStepsOfAFractionalFrequency()
        {
            Assert.True(TickBarHelper.IsDivisable(0.1, 0, 1));
            Assert.Equal(3, TickBarHelper.NumberOfLabels(0.1, 0, 0.3));
            Assert.False(TickBarHelper.IsDivisable(3, 0, 10));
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
