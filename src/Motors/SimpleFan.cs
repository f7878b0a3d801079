/*
 * A fan control that, like MultiBladeFan, sets per-type defaults in its static constructor. It
 * sets a radial Background from a black centre to a white rim, a black-to-silver Background1, a
 * radial blade brush and centred content. Unlike MultiBladeFan, it leaves the BorderBrush1 default
 * as inherited.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalveFen.Motors
{
    public class SimpleFan : ZalveFen.Common.BaseClasses.FanBase
    {
        public SimpleFan()
            : base("ZalveFen.Motors.SimpleFan")
        { }

        static SimpleFan()
        {
            System.Windows.Media.RadialGradientBrush rgb = new System.Windows.Media.RadialGradientBrush();
            rgb.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.White, 0.979));
            rgb.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.DarkSlateGray, 0.693416981292758));
            rgb.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.Black, 0.004));

            System.Windows.Media.RadialGradientBrush bBrush = new System.Windows.Media.RadialGradientBrush();
            // Black holds from the centre out to offset 0.5, then fades to silver at offset 1.
            bBrush.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.Black, 0.0));
            bBrush.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.Silver, 1));
            bBrush.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.Black, 0.5));

            System.Windows.Media.RadialGradientBrush bladeBrush = new System.Windows.Media.RadialGradientBrush();
            // The centre is nudged just right of middle, with a horizontal radius of about 0.83.
            // The blade stays black out to offset 0.22 and lightens to white at the edge.
            bladeBrush.Center = new System.Windows.Point(0.510551862403714, 0.5);
            bladeBrush.RadiusX = 0.827107734515142;
            bladeBrush.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.White, 1));
            bladeBrush.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.Black, 0.216510063303716));


            // These are defaults only; local values and styles still win over them.
            Control.BackgroundProperty.OverrideMetadata(typeof(SimpleFan), new FrameworkPropertyMetadata(rgb));
            Control.VerticalContentAlignmentProperty.OverrideMetadata(typeof(SimpleFan), new FrameworkPropertyMetadata(VerticalAlignment.Center));
            Control.HorizontalContentAlignmentProperty.OverrideMetadata(typeof(SimpleFan), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
            SimpleFan.Background1Property.OverrideMetadata(typeof(SimpleFan), new PropertyMetadata(bBrush));
            SimpleFan.BladeBrushProperty.OverrideMetadata(typeof(SimpleFan), new PropertyMetadata(bladeBrush));
        }
    }
}
