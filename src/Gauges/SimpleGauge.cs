/*
 * Configures a gauge whose needle turns with its value and whose tick labels are rebuilt whenever
 * the range changes. The static constructor builds the needle and center-cap gradient brushes once
 * and installs them, along with other brushes, radii and font weight, as the type's default
 * property values. ChangeValue rotates the template part PART_Needle to match a value, and
 * OnPropertyChanged sets Ticks to 11 generated strings after each change to Minimum or Maximum.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZalveFen.Common.BaseClasses;
using System.ComponentModel;
using ZalveFen.Common.HelperClasses;
using System.Windows.Shapes;
using System.Windows.Media.Animation;

namespace ZalveFen.Gauges
{
    public class SimpleGauge : GaugeBase
    {

        public static readonly DependencyProperty TickRingBrushProperty = DependencyProperty.Register("TickRingBrush", typeof(Brush), typeof(SimpleGauge),
         new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        /// <summary>
        /// Registered on SimpleGauge itself, with a default thickness of 3.
        /// </summary>
        public static readonly DependencyProperty BorderThickness1Property = DependencyProperty.Register("BorderThickness1", typeof(Thickness),
            typeof(SimpleGauge), new PropertyMetadata(new Thickness(3)));


        public SimpleGauge():
            base("ZalveFen.Gauges.SimpleGauge")
        {

        }







        /// <summary>
        /// Get or set the tick ring brush.
        /// </summary>
        [Category("Ticks"), Description("Get or set the tick ring brush."), Browsable(true)]
        public Brush TickRingBrush
        {
            get { return this.GetValue(TickRingBrushProperty) as Brush; }
            set { this.SetValue(TickRingBrushProperty, value); }
        }


        /// <summary>
        /// Static constructor
        /// </summary>
        static SimpleGauge()
        {
            
            // These brushes are created once per type and become shared default values for every
            // SimpleGauge that does not set NeedleBrush or CenterCapBrush locally.
            LinearGradientBrush BtNeedleBrush = new LinearGradientBrush();
            BtNeedleBrush.Opacity = 0.75;
            GradientStop BtGS7 = new GradientStop(Colors.YellowGreen, 0.3);
            GradientStop BtGS8 = new GradientStop(Colors.Green, 1);
            BtNeedleBrush.GradientStops.Add(BtGS7);
            BtNeedleBrush.GradientStops.Add(BtGS8);

            RadialGradientBrush BtCenterCapBrush = new RadialGradientBrush();
            BtCenterCapBrush.Opacity = 1;
            BtCenterCapBrush.Center = new Point(0.1, 0.1);
            BtCenterCapBrush.GradientOrigin = new Point(0.2, 0.2);
            GradientStop BtGS9 = new GradientStop(Colors.White, 0);
            GradientStop BtGS10 = new GradientStop(Colors.Black, 1);
            BtCenterCapBrush.GradientStops.Add(BtGS9);
            BtCenterCapBrush.GradientStops.Add(BtGS10);
           
           
            // OverrideMetadata changes only the defaults seen by SimpleGauge and its subclasses;
            // other controls using these properties keep their own defaults.
            CornerRadiusProperty.OverrideMetadata(typeof(SimpleGauge), new PropertyMetadata(new CornerRadius(40,40,0,0)));
            InnerCornerRadiusProperty.OverrideMetadata(typeof(SimpleGauge), new PropertyMetadata(new CornerRadius(30,30,10,10)));



            BorderBrushProperty.OverrideMetadata(typeof(SimpleGauge),
               new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Transparent)));
            TickBrushProperty.OverrideMetadata(typeof(SimpleGauge), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

            CaptionFontWeightProperty.OverrideMetadata(typeof(SimpleGauge), new PropertyMetadata(FontWeights.ExtraBold));

            NeedleBrushProperty.OverrideMetadata(typeof(SimpleGauge), new PropertyMetadata(BtNeedleBrush));
            CenterCapBrushProperty.OverrideMetadata(typeof(SimpleGauge), new PropertyMetadata(BtCenterCapBrush));

            InnerBorderBrushProperty.OverrideMetadata(typeof(SimpleGauge), new PropertyMetadata(new SolidColorBrush(Colors.Transparent)));
        }

        protected override void ChangeValue(double newValue)
        {
            try
            {
                // A value outside Minimum..Maximum is ignored, so the needle stays where the last
                // in-range value left it. For example, with a range of 0..100, a value of 120
                // leaves it unchanged.
                if (newValue > this.Maximum || newValue < this.Minimum) return;
                // If no template has been applied yet, Template is null and this line throws; the
                // empty catch absorbs that, so the call does nothing.
                Polyline line = this.Template.FindName("PART_Needle", this) as Polyline;
                if (line == null) return;

                double angle = GenericHelperClass.GetRotationAngle(179.952504038772, this.Maximum, this.Minimum, newValue);
                // The rotation pivots around (400, 400) in the polyline's own coordinates, and
                // each call replaces the previous transform, so the angle is absolute rather than
                // cumulative.
                RotateTransform rotation = new RotateTransform(angle, 400.0, 400.0);
                line.RenderTransform = rotation;

            }
            catch
            {

            }

        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Base handling runs first. Any Ticks value set before a range change is then
            // overwritten by 11 generated strings. Setting Ticks re-enters this method, but Ticks
            // is neither Maximum nor Minimum, so the call does not recurse.
            if (e.Property.Name == "Maximum" || e.Property.Name == "Minimum")
                this.Ticks = GenericHelperClass.CreateTickStrings(this.Minimum, this.Maximum, 11);
        }
    }
}
