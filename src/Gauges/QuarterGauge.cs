/*
 * Defines a gauge control on GaugeBase. Its static constructor registers a tick ring brush
 * property and replaces inherited defaults for background, borders, corner radii, needle, center
 * cap, caption and padding, so every instance starts with this look unless a style or local value
 * overrides it. ChangeValue takes a new value and turns the template's PART_Needle polyline about
 * point (400, 400). OnPropertyChanged rebuilds the tick labels whenever Maximum or Minimum
 * changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ZalveFen.Common.BaseClasses;
using ZalveFen.Common.HelperClasses;
using System.ComponentModel;

namespace ZalveFen.Gauges
{
    public class QuarterGauge : GaugeBase
    {
        /// <summary>
        /// Assigned in the static constructor. Its default is one white SolidColorBrush, shared by
        /// every instance until a value is set.
        /// </summary>
        public static readonly DependencyProperty TickRingBrushProperty;

        // Constructor
        public QuarterGauge() : base("ZalveFen.Gauges.QuarterGauge") { }
        
        /// <summary>
        /// Runs once, before the type is first used, so these overrides exist before any instance
        /// does. Each override applies only to QuarterGauge and types derived from it. The brushes
        /// built here are single objects shared as defaults by all instances.
        /// </summary>
        static QuarterGauge()
        {
            TickRingBrushProperty = DependencyProperty.Register("TickRingBrush", typeof(Brush), typeof(QuarterGauge), new PropertyMetadata(new SolidColorBrush(Colors.White)));

            RadialGradientBrush backgroundBrush = new RadialGradientBrush();
            backgroundBrush.Opacity = 1; backgroundBrush.Center = new System.Windows.Point(0.1, 0.1); backgroundBrush.RadiusX = 1; backgroundBrush.RadiusY = 1; backgroundBrush.GradientOrigin = new System.Windows.Point(0.2, 0.2);
            // Stops are placed by Offset, not by the order they are added: DimGray at 0 sits at
            // the origin (0.2, 0.2) and Black at 1 sits at the ellipse edge.
            GradientStop gs1 = new GradientStop(Colors.Black, 1);
            GradientStop gs2 = new GradientStop(Colors.DimGray, 0);
            backgroundBrush.GradientStops.Add(gs1); backgroundBrush.GradientStops.Add(gs2);

            LinearGradientBrush borderBrush = new LinearGradientBrush();
            borderBrush.Opacity = 1; borderBrush.StartPoint = new System.Windows.Point(0.0, 0.0); borderBrush.EndPoint = new System.Windows.Point(1.0, 1.0);
            // Along the top-left to bottom-right axis, Gainsboro at 0 blends to Black by 0.8 and
            // stays black to the end.
            GradientStop gs3 = new GradientStop(Colors.Black, 0.8);
            GradientStop gs4 = new GradientStop(Colors.Gainsboro, 0);
            borderBrush.GradientStops.Add(gs3); borderBrush.GradientStops.Add(gs4);
            
            // No StartPoint or EndPoint is set, so the brush uses the default diagonal from (0,0)
            // to (1,1).
            LinearGradientBrush innerBorderBrush = new LinearGradientBrush();
            innerBorderBrush.Opacity = 1;
            GradientStop gs5 = new GradientStop(Colors.White, 1);
            GradientStop gs6 = new GradientStop(Colors.Black, 0);
            innerBorderBrush.GradientStops.Add(gs5); innerBorderBrush.GradientStops.Add(gs6);

            RadialGradientBrush c_cap = new RadialGradientBrush();
            c_cap.Opacity = 1; c_cap.Center = new System.Windows.Point(0.1, 0.1); c_cap.GradientOrigin = new System.Windows.Point(0.2, 0.2);
            GradientStop gs7 = new GradientStop(Colors.White, 0);
            GradientStop gs8 = new GradientStop(Colors.Black, 1);
            c_cap.GradientStops.Add(gs7); c_cap.GradientStops.Add(gs8);

            LinearGradientBrush needleBrush = new LinearGradientBrush();
            // YellowGreen holds solid up to offset 0.3 and then blends to Green, drawn at 75%
            // opacity.
            needleBrush.Opacity = 0.75;
            GradientStop gs9 = new GradientStop(Colors.YellowGreen, 0.3);
            GradientStop gs10= new GradientStop(Colors.Green, 1);
            needleBrush.GradientStops.Add(gs9); needleBrush.GradientStops.Add(gs10);
           
            Control.BackgroundProperty.OverrideMetadata(typeof(QuarterGauge), new FrameworkPropertyMetadata(backgroundBrush));

            // CornerRadius order is top-left, top-right, bottom-right, bottom-left, so the top
            // corners use 600 and the bottom corners use 70.
            GaugeBase.CornerRadiusProperty.OverrideMetadata(typeof(QuarterGauge), new PropertyMetadata(new CornerRadius(600, 600, 70, 70)));
            Control.BorderBrushProperty.OverrideMetadata(typeof(QuarterGauge), new FrameworkPropertyMetadata(borderBrush));
            Control.BorderThicknessProperty.OverrideMetadata(typeof(QuarterGauge), new FrameworkPropertyMetadata(new Thickness(35d)));

            GaugeBase.InnerCornerRadiusProperty.OverrideMetadata(typeof(QuarterGauge), new PropertyMetadata(new CornerRadius(600, 600, 70, 70)));
            GaugeBase.InnerBorderBrushProperty.OverrideMetadata(typeof(QuarterGauge), new PropertyMetadata(innerBorderBrush));

            GaugeBase.CenterCapBrushProperty.OverrideMetadata(typeof(QuarterGauge), new PropertyMetadata(c_cap));
            GaugeBase.NeedleBrushProperty.OverrideMetadata(typeof(QuarterGauge), new PropertyMetadata(needleBrush));


            GaugeBase.CaptionBrushProperty.OverrideMetadata(typeof(QuarterGauge), new PropertyMetadata(new SolidColorBrush(Colors.White)));
            GaugeBase.CaptionFontWeightProperty.OverrideMetadata(typeof(QuarterGauge), new PropertyMetadata(FontWeights.ExtraBold));
            GaugeBase.CaptionFontFamilyProperty.OverrideMetadata(typeof(QuarterGauge), new PropertyMetadata(new FontFamily("Arial")));

            // Thickness order is left, top, right, bottom: 50, 25, 50, 0.
            Control.PaddingProperty.OverrideMetadata(typeof(QuarterGauge), new FrameworkPropertyMetadata(new Thickness(50, 25, 50, 0)));

        }
        
        [Description("Get or set the tick ring brush.")]
        [Browsable(true)]
        [Category("Ticks")]
        public Brush TickRingBrush { get { return GetValue(TickRingBrushProperty) as Brush; } set { SetValue(TickRingBrushProperty, value); } }

       
        /// <summary>
        /// The range check is inclusive, so a value outside Minimum..Maximum leaves the needle
        /// where it was. The pivot (400, 400) is in the needle's own coordinates, so the template
        /// geometry must match it. A missing needle part or any exception also leaves the needle
        /// unchanged.
        /// </summary>
        protected override void ChangeValue(double newValue)
        {
            try
            {
                if (newValue > this.Maximum || newValue < this.Minimum)
                    return;
                Polyline polyline = (Template.FindName("PART_Needle", this) as Polyline);
                if (polyline == null)
                    return;
                // The fixed first argument is specific to this gauge; the helper turns it, the
                // bounds and the value into degrees.
                double rotationAngle = GenericHelperClass.GetRotationAngle(179.952504038772, this.Maximum, this.Minimum, newValue);
                RotateTransform rt = new RotateTransform(rotationAngle, 400, 400);
                polyline.RenderTransform = rt;
            }
            catch { }
        }
        /// <summary>
        /// The base handler runs first. Only Maximum and Minimum rebuild Ticks, with 11 passed as
        /// the count argument.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if(e.Property.Name == "Maximum" || e.Property.Name == "Minimum")
                this.Ticks = GenericHelperClass.CreateTickStrings(this.Minimum, this.Maximum, 11);
        }
    }
}
