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
        /// A style setter would hide the default that the control's static constructor gives.
        /// </summary>
        [Theory]
        [InlineData("ToggleSwitch", "Background")]
        [InlineData("PlateControl", "Background BorderBrush BorderThickness")]
        public void StyleLeavesTheControlsOwnDefaults(string name, string properties)
        {
            XElement style = Keyed(Load("ZalveFen.Buttons." + name), "ctlStyle");
            var set = style.Elements(Presentation + "Setter").Select(e => (string)e.Attribute("Property")).ToList();
            foreach (string property in properties.Split(' '))
                Assert.DoesNotContain(property, set);
        }
    }
}
