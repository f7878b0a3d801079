/*
 * A fan control whose static constructor replaces inherited defaults for this type. Instances
 * start with a dark-centred radial Background, a ringed radial Background1, silver blade and
 * border brushes, and centred content. The instance constructor passes the type name to FanBase as
 * the style name.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalveFen.Motors
{
    public class MultiBladeFan : ZalveFen.Common.BaseClasses.FanBase
    {
        public MultiBladeFan()
            : base("ZalveFen.Motors.MultiBladeFan")
        { }

        /// <summary>
        /// Runs once, before the first MultiBladeFan exists, so the overrides are in place before
        /// any instance reads these properties. They apply to this type and its subclasses, and
        /// local or style values still take precedence over them.
        /// </summary>
        static MultiBladeFan()
        {
            // The stops run from black near the centre, through dark slate gray, to light gray at
            // the rim.
            System.Windows.Media.RadialGradientBrush rgb = new System.Windows.Media.RadialGradientBrush();
            rgb.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.LightGray, 0.979));
            rgb.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.DarkSlateGray, 0.693416981292758));
            rgb.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.Black, 0.004));

            System.Windows.Media.RadialGradientBrush fwBrush = new System.Windows.Media.RadialGradientBrush();
            fwBrush.Center = new Point(0.5, 0.5);
            // Radii above 1 stretch the gradient past the control's bounding box, and the gradient
            // origin sits slightly above centre.
            fwBrush.RadiusX = 1.10691449008345;
            fwBrush.RadiusY = 1.20445431884686;
            fwBrush.GradientOrigin = new Point(0.5, 0.494581120624255);

            fwBrush.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.White, 0.305211640982317));
            fwBrush.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.Silver, 0.991260523785941));
            fwBrush.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.Black, 0.750924927899321));
            fwBrush.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.Black, 0.466891950942407));

            // These are defaults only; a value set locally or by a style wins over them.
            Control.BackgroundProperty.OverrideMetadata(typeof(MultiBladeFan), new FrameworkPropertyMetadata(rgb));
            Control.VerticalContentAlignmentProperty.OverrideMetadata(typeof(MultiBladeFan), new FrameworkPropertyMetadata(VerticalAlignment.Center));
            Control.HorizontalContentAlignmentProperty.OverrideMetadata(typeof(MultiBladeFan), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
            MultiBladeFan.Background1Property.OverrideMetadata(typeof(MultiBladeFan), new PropertyMetadata(fwBrush));
            MultiBladeFan.BladeBrushProperty.OverrideMetadata(typeof(MultiBladeFan), new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Silver)));
            MultiBladeFan.BorderBrush1Property.OverrideMetadata(typeof(MultiBladeFan), new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Silver)));
        }
    }
}
