using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using ZalveFen.Common.HelperClasses;
using Xunit;
using static ZalveFen.Tests.EmbeddedXaml;

namespace ZalveFen.Tests
{
    /// <summary>
    /// What the gauges' code takes for granted in their templates: a needle drawn at Minimum that
    /// the code turns clockwise about a fixed pivot, and the grid rows or columns it resizes.
    /// </summary>
    public class GaugeTemplateTests
    {
        /// <summary>
        /// The needle, the pivot and sweep of its RotateTransform in the code, and two labels with
        /// the fraction of the sweep at which each sits (the second at one less the first).
        /// </summary>
        public static TheoryData<string, string, double, double, double, string, string, double> Needles =
            new TheoryData<string, string, double, double, double, string, string, double>
        {
            { "Gauges.SimpleGauge", "PART_Needle", 400, 400, 179.952504038772, "lbl0", "lbl10", 0 },
            { "Gauges.QuarterGauge", "PART_Needle", 400, 400, 179.952504038772, "lbl0", "lbl10", 0 },
            { "Gauges.DualGauge", "PART_NeedleOuter", 400, 400, 240, "lbl0", "lbl10", 0 },
            { "Gauges.DualGauge", "PART_NeedleInner", 400, 400, 240, "lblInner0", "lblInner10", 0 },
            { "Gauges.RacingGauge", "PART_Needle", 400, 400, 240.06906077348, "lbl0", "lbl10", 0 },
            // The low and high captions sit over the middle of the first and last third of the sweep.
            { "Gauges.VariGauge", "PART_Needle", 113, 135, 146, "lblLowCaption", "lblHighCaption", 1.0 / 6 },
        };

        [Theory]
        [MemberData(nameof(Needles))]
        public void NeedleTurnedClockwiseMeetsTheLabelsOfItsScale(string style, string needle, double cx, double cy,
            double sweep, string low, string high, double lowAt)
        {
            XElement root = Load("ZalveFen." + style);
            XElement line = Named(root, needle);
            Assert.Equal(Presentation + "Polyline", line.Name);
            Assert.Null(line.Attribute("RenderTransform"));

            // The tip is the point farthest from the pivot; WPF turns a positive angle clockwise on screen.
            double[][] points = ((string)line.Attribute("Points")).Split(' ')
                .Select(p => p.Split(',').Select(Number).ToArray()).ToArray();
            double[] tip = points.OrderBy(p => -Math.Pow(p[0] - cx, 2) - Math.Pow(p[1] - cy, 2)).First();
            double start = Bearing(tip[0] - cx, tip[1] - cy);

            foreach (var label in new[] { Tuple.Create(low, lowAt), Tuple.Create(high, 1 - lowAt) })
            {
                double[] centre = CentreOf(Named(root, label.Item1));
                double turned = start + GenericHelperClass.GetRotationAngle(sweep, 100, 0, 100 * label.Item2);
                double off = (Bearing(centre[0] - cx, centre[1] - cy) - turned + 540) % 360 - 180;
                Assert.True(Math.Abs(off) < 1, style + ": " + needle + " misses " + label.Item1 + " by " + off + " degrees");
            }
        }

        [Theory]
        [InlineData("LinearGauges.HorizontalLinearGauge", "RowDefinition")]
        [InlineData("LinearGauges.VerticalLinearGauge", "ColumnDefinition")]
        public void GridRootHasTheThreeTracksTheTickPlacementCodeResizes(string style, string definition)
        {
            // The code sets the size of definitions 0 and 2 when TickPlacement changes.
            XElement gridRoot = Named(Load("ZalveFen." + style), "gridRoot");
            Assert.Equal(3, gridRoot.Descendants(Presentation + definition).Count());
        }

        static double Number(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>Degrees clockwise from straight up, in screen coordinates (y down).</summary>
        static double Bearing(double dx, double dy)
        {
            return Math.Atan2(dx, -dy) * 180 / Math.PI;
        }

        /// <summary>
        /// The centre of a label on a Canvas, its size from its own Width and Height or from the
        /// nearest Label style above it.
        /// </summary>
        static double[] CentreOf(XElement label)
        {
            Func<string, double> size = property =>
            {
                if (label.Attribute(property) != null) return Number((string)label.Attribute(property));
                XElement setter = label.Ancestors()
                    .SelectMany(a => a.Elements().Where(e => e.Name.LocalName.EndsWith(".Resources")))
                    .SelectMany(r => r.Elements(Presentation + "Style").Where(st => (string)st.Attribute("TargetType") == "Label"))
                    .SelectMany(st => st.Elements(Presentation + "Setter"))
                    .First(st => (string)st.Attribute("Property") == property);
                return Number((string)setter.Attribute("Value"));
            };
            return new[]
            {
                Number((string)label.Attribute("Canvas.Left")) + size("Width") / 2,
                Number((string)label.Attribute("Canvas.Top")) + size("Height") / 2,
            };
        }
    }
}
