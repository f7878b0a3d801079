/*
 * Configures a gauge with three caption labels, for the low, middle and high parts of its range,
 * and a needle rotated by value. The static constructor builds gradient brushes once and overrides
 * inherited metadata, so every instance defaults to those brushes and thicknesses and to the
 * three-part Ticks string "Low;Medium;High". Ticks is a semicolon-separated string that
 * SetTickLabels splits into the template labels lblLowCaption, lblNormalCaption and
 * lblHighCaption. That happens when the control loads and again on each later Ticks change once a
 * template exists. ChangeValue rotates PART_Needle around a fixed pivot and ignores values outside
 * Minimum..Maximum.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZalveFen.Common.BaseClasses;
using System.ComponentModel;
using ZalveFen.Common.HelperClasses;
using System.Windows.Shapes;

namespace ZalveFen.Gauges
{
    /// <summary>
    /// Represents a custom made VariGauge
    /// </summary>
    public class VariGauge: GaugeBase
    {
        /// <summary>
        /// Storage for LowHighRangeBrush dependency
        /// </summary>
        public static readonly DependencyProperty LowHighRangeBrushProperty = DependencyProperty.Register("LowHighRangeBrush", typeof(Brush), typeof(VariGauge),
        new PropertyMetadata(new SolidColorBrush(Colors.Firebrick)));

        /// <summary>
        /// Storage for MidRangeBrush dependency
        /// </summary>
        public static readonly DependencyProperty MidRangeBrushProperty = DependencyProperty.Register("MidRangeBrush", typeof(Brush), typeof(VariGauge),
        new PropertyMetadata(new SolidColorBrush(Colors.YellowGreen)));

        /// <summary>
        /// Initializes a new instance of the VariGauge class.
        /// </summary>
        public VariGauge()
            :base("ZalveFen.Gauges.VariGauge")
        {
            // Labels can only be filled once the template parts exist, so the first SetTickLabels
            // call waits for Loaded; a Ticks change before that point returns early in
            // OnPropertyChanged.
            this.Loaded += new RoutedEventHandler(VariGauge_Loaded);
        }



        /// <summary>
        /// Static constructor
        /// </summary>
        static VariGauge()
        {
            
            // A custom background brush for the gauge
            RadialGradientBrush BtBackgroundBrush = new RadialGradientBrush();
            // All brushes built here are single instances shared as defaults by every VariGauge
            // that does not set the matching property locally.
            BtBackgroundBrush.Opacity = 1;
            BtBackgroundBrush.Center = new Point(0.1, 0.1);
            BtBackgroundBrush.RadiusX = 1;
            BtBackgroundBrush.RadiusY = 1;
            BtBackgroundBrush.GradientOrigin = new Point(0.2, 0.2);
            GradientStop BtGS10a = new GradientStop(Colors.Black, 1);
            GradientStop BtGS11a = new GradientStop(Colors.DimGray, 0);
            BtBackgroundBrush.GradientStops.Add(BtGS10a);
            BtBackgroundBrush.GradientStops.Add(BtGS11a);

            LinearGradientBrush BtBorderBrush = new LinearGradientBrush();
            BtBorderBrush.Opacity = 1;
            BtBorderBrush.StartPoint = new Point(0,0);
            BtBorderBrush.EndPoint = new Point(1,1);
            GradientStop BtGS8 = new GradientStop(Colors.Black, 0.8);
            GradientStop BtGS9 = new GradientStop(Colors.Gainsboro, 0);
            BtBorderBrush.GradientStops.Add(BtGS8);
            BtBorderBrush.GradientStops.Add(BtGS9);
       
            LinearGradientBrush BtNeedleBrush = new LinearGradientBrush();
            BtNeedleBrush.Opacity = 0.75;
            GradientStop BtGS7 = new GradientStop(Colors.YellowGreen, 0.3);
            GradientStop BtGS8a = new GradientStop(Colors.Green, 1);
            BtNeedleBrush.GradientStops.Add(BtGS7);
            BtNeedleBrush.GradientStops.Add(BtGS8a);

            // A custom center cap fill brush for the gauge
            RadialGradientBrush BtCenterCapBrush = new RadialGradientBrush();
            BtCenterCapBrush.Opacity = 1;
            BtCenterCapBrush.Center = new Point(0.1, 0.1);
            BtCenterCapBrush.GradientOrigin = new Point(0.2, 0.2);
            GradientStop BtGS9a = new GradientStop(Colors.White, 0);
            GradientStop BtGS10 = new GradientStop(Colors.Black, 1);
            BtCenterCapBrush.GradientStops.Add(BtGS9a);
            BtCenterCapBrush.GradientStops.Add(BtGS10);
           
            // A custom inner border brush for the gauge
            LinearGradientBrush BtInnerBorderBrush = new LinearGradientBrush();
            BtInnerBorderBrush.Opacity = 1;

            GradientStop BtGS1 = new GradientStop(Colors.Black, 0);
            GradientStop BtGS2 = new GradientStop(Colors.White, 1);
            BtInnerBorderBrush.GradientStops.Add(BtGS1);
            BtInnerBorderBrush.GradientStops.Add(BtGS2);

            BackgroundProperty.OverrideMetadata(typeof(VariGauge), new FrameworkPropertyMetadata(BtBackgroundBrush));
            BorderBrushProperty.OverrideMetadata(typeof(VariGauge),
               new FrameworkPropertyMetadata(BtBorderBrush));
            // These overrides affect only VariGauge and its subclasses; the base registrations
            // keep their own defaults.
            BorderThicknessProperty.OverrideMetadata(typeof(VariGauge), new FrameworkPropertyMetadata(new Thickness(10)));

            NeedleBrushProperty.OverrideMetadata(typeof(VariGauge), new PropertyMetadata(BtNeedleBrush));
            CenterCapBrushProperty.OverrideMetadata(typeof(VariGauge), new PropertyMetadata(BtCenterCapBrush));

            InnerBorderThicknessProperty.OverrideMetadata(typeof(VariGauge), new PropertyMetadata(new Thickness(5)));
            InnerBorderBrushProperty.OverrideMetadata(typeof(VariGauge), new PropertyMetadata(BtInnerBorderBrush));

            CaptionBrushProperty.OverrideMetadata(typeof(VariGauge), new PropertyMetadata(new SolidColorBrush(Colors.White)));

            // The default holds exactly three parts, the count SetTickLabels needs before it fills
            // the labels instead of clearing them.
            TicksProperty.OverrideMetadata(typeof(VariGauge), new PropertyMetadata("Low;Medium;High"));
        }

        /// <summary>
        /// Gets or sets the LowHighRangeBrush of the gauge.
        /// </summary>
        [Description("Get or set the brush that paints the low and high range of the gauge."), Category("Brushes"), Browsable(true)]
        public Brush LowHighRangeBrush
        {
            get { return this.GetValue(LowHighRangeBrushProperty) as Brush; }
            set { this.SetValue(LowHighRangeBrushProperty, value); }
        }
        /// <summary>
        /// Gets or sets the MidRangeBrush of the gauge.
        /// </summary>
        [Category("Brushes"), Description("Get or set the brush that paints the middle range of the gauge."), Browsable(true)]
        public Brush MidRangeBrush
        {
            get { return this.GetValue(MidRangeBrushProperty) as Brush; }
            set { this.SetValue(MidRangeBrushProperty, value); }
        }
        /// <summary>
        /// Changes the value on the gauge
        /// </summary>
        /// <param name="newValue">new value</param>
        protected override void ChangeValue(double newValue)
        {
            try
            {
                if (newValue > this.Maximum || newValue < this.Minimum)
                {
                    return;
                }
                Polyline line = this.Template.FindName("PART_Needle", this) as Polyline;
                // The angle and transform are built before the needle is checked for null, so a
                // missing PART_Needle still costs this work before the early return.
                double angle = GenericHelperClass.GetRotationAngle(146.0, this.Maximum, this.Minimum, newValue);
                // The pivot (113, 135) is in the needle polyline's own coordinates, and each call
                // replaces the transform, so the rotation is absolute.
                RotateTransform rotation = new RotateTransform(angle, 113, 135);
                if (line == null) return;
                line.RenderTransform = rotation;

            }
            catch (Exception)
            {

            }

        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Ticks changes skip base handling entirely; for Ticks, this override alone decides
            // what happens, which is relabelling through SetTickLabels.
            if (e.Property.Name != "Ticks")
                base.OnPropertyChanged(e);

            // Tick strings are generated only when Ticks is blank, so the "Low;Medium;High"
            // default or a caller's captions survive range changes. Setting Ticks here re-enters
            // this method through the Ticks branch below.
            if (e.Property.Name == "Maximum" || e.Property.Name == "Minimum")
                if (this.Ticks.ToString().Trim().Length == 0)
                    this.Ticks = GenericHelperClass.CreateTickStrings(this.Minimum, this.Maximum, 3);

            // Before a template is applied there are no labels to update; the Loaded handler
            // covers that first fill.
            if (this.Template == null)
                return;

            if( e.Property == TicksProperty)
            {

                this.SetTickLabels(this.Ticks);
            
            }
        }


        private void VariGauge_Loaded(object sender, RoutedEventArgs e)
        {
            this.SetTickLabels(this.Ticks);
        }

        protected override void SetTickLabels(object tickValue)
        {
            if (null == this.Template)
                return;

            // Splitting on ';' keeps empty parts. "A;B;C" fills all three labels, while "A;B" or
            // "A;B;C;" (the latter yields four parts) clears all three instead.
            string[] captions = tickValue.ToString().Split(";".ToCharArray());
            Label lblCaption1 = this.Template.FindName("lblLowCaption", this) as Label;
            Label lblCaption2 = this.Template.FindName("lblNormalCaption", this) as Label;
            Label lblCaption3 = this.Template.FindName("lblHighCaption", this) as Label;
            // Each label is looked up and checked separately, so a template lacking one of them
            // still updates the others.
            if (captions.Length != 3)
            {
                if (null != lblCaption1) lblCaption1.Content = string.Empty;
                if (null != lblCaption2) lblCaption2.Content = string.Empty;
                if (null != lblCaption3) lblCaption3.Content = string.Empty;
            }
            else
            {
                if (null != lblCaption1) lblCaption1.Content = captions[0];
                if (null != lblCaption2) lblCaption2.Content = captions[1];
                if (null != lblCaption3) lblCaption3.Content = captions[2];
            }
        }

    }
}
