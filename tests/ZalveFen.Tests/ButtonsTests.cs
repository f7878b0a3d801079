using System.Linq;
using System.Xml.Linq;
using Xunit;
using static ZalveFen.Tests.EmbeddedXaml;

namespace ZalveFen.Tests
{
    public class ButtonsTests
    {
        /// <summary>
        /// ArrowButton sets PART_Arrow's Points in a 400 frame and rotates canvasBtn about half its
        /// ActualWidth/ActualHeight, replacing its RenderTransform: the canvas must be 400 square
        /// (a Canvas has no size of its own) with the arrow in it, and no transform of its own.
        /// </summary>
        [Fact]
        public void ArrowCanvasIsTheArrowsFrame()
        {
            XElement canvas = Named(Load("ZalveFen.Buttons.ArrowButton"), "canvasBtn");
            Assert.Equal("400", (string)canvas.Attribute("Width"));
            Assert.Equal("400", (string)canvas.Attribute("Height"));
            Assert.Null(canvas.Attribute("RenderTransform"));
            Assert.Contains(canvas.Elements(), e => (string)e.Attribute(X + "Name") == "PART_Arrow");
        }

        /// <summary>
        /// A style setter would hide the default that the control's static constructor gives, and
        /// so would WPF's theme style for ToggleButton (Background) and Slider (BorderBrush) unless
        /// the look sets OverridesDefaultStyle.
        /// </summary>
        [Theory]
        [InlineData("Buttons.ToggleSwitch", "Background", true)]
        [InlineData("Buttons.PlateControl", "Background BorderBrush BorderThickness", false)]
        [InlineData("Sliders.FaderSlider Sliders.FaderHorizontal Sliders.SimpleSlider Sliders.SimpleHorizontal Sliders.SphericalSlider Sliders.SphericalHorizontal Sliders.TrenchedSlider Sliders.TrenchedHorizontal",
            "BorderBrush BorderThickness", true)]
        public void StyleLeavesTheControlsOwnDefaults(string names, string properties, bool themeStyleSetsThem)
        {
            foreach (string name in names.Split(' '))
            {
                var setters = Keyed(Load("ZalveFen." + name), "ctlStyle").Elements(Presentation + "Setter").ToList();
                foreach (string property in properties.Split(' '))
                    Assert.DoesNotContain(setters, e => (string)e.Attribute("Property") == property);
                if (themeStyleSetsThem)
                    Assert.Contains(setters, e => (string)e.Attribute("Property") == "OverridesDefaultStyle" && (string)e.Attribute("Value") == "True");
            }
        }
    }
}
