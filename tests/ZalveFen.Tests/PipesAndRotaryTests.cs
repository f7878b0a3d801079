using System.Xml.Linq;
using Xunit;
using static ZalveFen.Tests.EmbeddedXaml;

namespace ZalveFen.Tests
{
    public class PipesAndRotaryTests
    {
        /// <summary>
        /// The code spins PART_Blades about half its ActualWidth/ActualHeight, taken once when the
        /// control loads, and replaces its RenderTransform: the part needs a fixed square size (so
        /// its hub stays on the pivot when the control is resized) and no transform of its own.
        /// </summary>
        [Theory]
        [InlineData("Gear")]
        [InlineData("MetalFlyWheel")]
        [InlineData("PaddleWheel")]
        [InlineData("SmallFlyWheel")]
        [InlineData("Sprocket")]
        [InlineData("Tire")]
        public void BladesHaveAFixedSquareSizeAndNoTransform(string name)
        {
            XElement blades = Named(Load("ZalveFen.RotaryComponents." + name), "PART_Blades");
            Assert.True(double.TryParse((string)blades.Attribute("Width"), out double width) && width > 0);
            Assert.Equal((string)blades.Attribute("Width"), (string)blades.Attribute("Height"));
            Assert.Null(blades.Attribute("RenderTransform"));
            Assert.Null(blades.Attribute("RenderTransformOrigin"));
        }
    }
}
