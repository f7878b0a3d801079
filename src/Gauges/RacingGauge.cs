/*
 * Defines a gauge control on GaugeBase with a six-place numeric readout and five labels that
 * follow the flow direction. The static constructor registers twelve meter, needle and tick
 * properties and overrides inherited defaults for background, border, caption, font weight,
 * needle, center cap and inner border. ChangeValue rotates the template's PART_Needle about (400,
 * 400), then writes the integer digits of the value into lblNum1 to lblNum6. OnPropertyChanged
 * rebuilds the ticks when Maximum or Minimum changes and realigns lbl6 to lbl10 when FlowDirection
 * changes. The Loaded handler repeats that alignment and sets the face margin from the outer
 * bevel's stroke. Every part is found by name in the applied template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ZalveFen.Common.BaseClasses;
using ZalveFen.Common.HelperClasses;

namespace ZalveFen.Gauges
{
    public class RacingGauge : GaugeBase
    {
        /// <summary>
        /// All twelve fields are assigned once in the static constructor. Each default value there
        /// is a single object shared by every RacingGauge until a local value or style replaces it.
        /// </summary>
        public static readonly DependencyProperty MeterForegroundProperty;
        public static readonly DependencyProperty TickBorderBrushProperty;
        public static readonly DependencyProperty NeedleEndLineCapProperty;
        public static readonly DependencyProperty NeedleThicknessProperty;
        public static readonly DependencyProperty TickRingBrushProperty;
        public static readonly DependencyProperty MeterFontFamilyProperty;
        public static readonly DependencyProperty MeterFontWeightProperty;
        public static readonly DependencyProperty MeterFontStyleProperty;
        public static readonly DependencyProperty MeterFontStretchProperty;
        public static readonly DependencyProperty MeterFontSizeProperty;
        public static readonly DependencyProperty MeterBackgroundBrushProperty;
        public static readonly DependencyProperty MeterBorderBrushProperty;

        // Constructor
        public RacingGauge() : base("ZalveFen.Gauges.RacingGauge")
        {
            // Subscribed per instance. Loaded can fire again when the control is re-added to a
            // visual tree, and the handler then runs again.
            Loaded += new RoutedEventHandler(RacingGauge_Loaded);
        }
        /// <summary>
        /// Runs once, before first use, so registration and the OverrideMetadata calls happen
        /// before any instance exists. The overrides affect only RacingGauge and types derived from
        /// it.
        /// </summary>
        static RacingGauge()
        {
            MeterForegroundProperty = DependencyProperty.Register("MeterForeground", typeof(Brush), typeof(RacingGauge), new PropertyMetadata(Brushes.White));
            TickBorderBrushProperty = DependencyProperty.Register("TickBorderBrush", typeof(Brush), typeof(RacingGauge), new PropertyMetadata(new SolidColorBrush(Colors.Black)));
            NeedleEndLineCapProperty = DependencyProperty.Register("NeedleEndLineCap", typeof(PenLineCap), typeof(RacingGauge), new PropertyMetadata(PenLineCap.Round));
            // Defaults for double properties are written as 15.0 and 35.0 because Register
            // requires a default of the property's type; an int literal would make registration
            // throw.
            NeedleThicknessProperty = DependencyProperty.Register("NeedleThickness", typeof(double), typeof(RacingGauge), new PropertyMetadata(15.0 ));
            TickRingBrushProperty = DependencyProperty.Register("TickRingBrush", typeof(Brush), typeof(RacingGauge), new PropertyMetadata(new SolidColorBrush(Colors.White)));
            MeterFontFamilyProperty = DependencyProperty.Register("MeterFontFamily", typeof(FontFamily), typeof(RacingGauge), new PropertyMetadata(new FontFamily("Arial")));
            MeterFontWeightProperty = DependencyProperty.Register("MeterFontWeight", typeof(FontWeight), typeof(RacingGauge), new PropertyMetadata(FontWeights.ExtraBold));
            MeterFontStyleProperty = DependencyProperty.Register("MeterFontStyle", typeof(FontStyle), typeof(RacingGauge), new PropertyMetadata(FontStyles.Normal));
            MeterFontStretchProperty = DependencyProperty.Register("MeterFontStretch", typeof(FontStretch), typeof(RacingGauge), new PropertyMetadata(FontStretches.Normal));
            MeterFontSizeProperty = DependencyProperty.Register("MeterFontSize", typeof(double), typeof(RacingGauge), new PropertyMetadata(35.0 ));
            // This LinearGradientBrush constructor takes its angle in degrees, so the default runs
            // from Gainsboro to Black at 45 degrees.
            MeterBackgroundBrushProperty = DependencyProperty.Register("MeterBackgroundBrush", typeof(Brush), typeof(RacingGauge), new PropertyMetadata(new LinearGradientBrush(Colors.Gainsboro, Colors.Black, 45)));
            MeterBorderBrushProperty = DependencyProperty.Register("MeterBorderBrush", typeof(Brush), typeof(RacingGauge), new PropertyMetadata(new SolidColorBrush(Colors.DimGray)));
            
            RadialGradientBrush backgroundBrush = new RadialGradientBrush();
            backgroundBrush.Opacity = 1; backgroundBrush.Center = new System.Windows.Point(0.1, 0.1); backgroundBrush.RadiusX = 1; backgroundBrush.RadiusY = 1; backgroundBrush.GradientOrigin = new System.Windows.Point(0.2, 0.2);
            // Offset decides placement: DimGray at 0 sits at the gradient origin (0.2, 0.2) and
            // Black at 1 sits at the edge.
            GradientStop gs1 = new GradientStop(Colors.Black, 1);
            GradientStop gs2 = new GradientStop(Colors.DimGray, 0);
            backgroundBrush.GradientStops.Add(gs1); backgroundBrush.GradientStops.Add(gs2);

            LinearGradientBrush borderBrush = new LinearGradientBrush();
            borderBrush.StartPoint = new System.Windows.Point(0.0, 0.0); borderBrush.EndPoint = new System.Windows.Point(1.0, 1.0);
            GradientStop gs3 = new GradientStop(Colors.Black, 0.8);
            GradientStop gs4 = new GradientStop(Colors.Gainsboro, 0);
            borderBrush.GradientStops.Add(gs3); borderBrush.GradientStops.Add(gs4);

            LinearGradientBrush needleBrush = new LinearGradientBrush();
            needleBrush.Opacity = 0.75;
            // YellowGreen stays solid up to 0.3, then blends to Green; the needle is drawn at 75%
            // opacity.
            GradientStop gs5 = new GradientStop(Colors.YellowGreen, 0.3);
            GradientStop gs6 = new GradientStop(Colors.Green, 1);
            needleBrush.GradientStops.Add(gs5); needleBrush.GradientStops.Add(gs6);

            RadialGradientBrush c_cap = new RadialGradientBrush();
            c_cap.Opacity = 1; c_cap.Center = new System.Windows.Point(0.1, 0.1); c_cap.GradientOrigin = new System.Windows.Point(0.2, 0.2);
            GradientStop gs7 = new GradientStop(Colors.White, 0);
            GradientStop gs8 = new GradientStop(Colors.Black, 1);
            c_cap.GradientStops.Add(gs7); c_cap.GradientStops.Add(gs8);

            LinearGradientBrush innerBorderBrush = new LinearGradientBrush();
            innerBorderBrush.Opacity = 1;
            // gs10 is added before gs9, but the stops are positioned by Offset: Black at 0 and
            // White at 1 along the default diagonal.
            GradientStop gs10 = new GradientStop(Colors.Black, 0);
            GradientStop gs9 = new GradientStop(Colors.White, 1);
            innerBorderBrush.GradientStops.Add(gs10); innerBorderBrush.GradientStops.Add(gs9);

            Control.BackgroundProperty.OverrideMetadata(typeof(RacingGauge), new FrameworkPropertyMetadata(backgroundBrush));
            Control.BorderBrushProperty.OverrideMetadata(typeof(RacingGauge), new FrameworkPropertyMetadata(borderBrush));
            Control.BorderThicknessProperty.OverrideMetadata(typeof(RacingGauge), new FrameworkPropertyMetadata(new Thickness(35d)));
            
            GaugeBase.CaptionFontWeightProperty.OverrideMetadata(typeof(RacingGauge), new PropertyMetadata(FontWeights.ExtraBold));
            GaugeBase.CaptionBrushProperty.OverrideMetadata(typeof(RacingGauge), new PropertyMetadata(new SolidColorBrush(Colors.White)));
            // This sets the control's own FontWeight default, separate from CaptionFontWeight
            // above and from MeterFontWeight.
            Control.FontWeightProperty.OverrideMetadata(typeof(RacingGauge), new FrameworkPropertyMetadata(FontWeights.ExtraBold));
           
            GaugeBase.NeedleBrushProperty.OverrideMetadata(typeof(RacingGauge), new PropertyMetadata(needleBrush));
            GaugeBase.CenterCapBrushProperty.OverrideMetadata(typeof(RacingGauge), new PropertyMetadata(c_cap));

            // A single value rounds all four inner corners by 500.
            GaugeBase.InnerCornerRadiusProperty.OverrideMetadata(typeof(RacingGauge), new PropertyMetadata(new CornerRadius(500)));
            GaugeBase.InnerBorderBrushProperty.OverrideMetadata(typeof(RacingGauge), new PropertyMetadata(innerBorderBrush));
        }
        
        [Description("Get or set the meter foreground.")]
        [Browsable(true)]
        [Category("Text")]
        public Brush MeterForeground { get { return GetValue(MeterForegroundProperty) as Brush; } set { SetValue(MeterForegroundProperty, value); } }
        [Browsable(true)]
        [Description("Get or set the tick border brush.")]
        [Category("Ticks")]
        public Brush TickBorderBrush { get { return GetValue(TickBorderBrushProperty) as Brush; } set { SetValue(TickBorderBrushProperty, value); } }
        [Description("Get or set the needle end line cap.")]
        [Browsable(true)]
        [Category("Needle")]
        public PenLineCap NeedleEndLineCap { get { return (PenLineCap)GetValue(NeedleEndLineCapProperty); } set { SetValue(NeedleEndLineCapProperty, value); } }
        [Browsable(true)]
        [Description("Get or set the needle thickness.")]
        [Category("Needle")]
        public double NeedleThickness { get { return GetValue(NeedleThicknessProperty) == null ? double.NaN : (double)GetValue(NeedleThicknessProperty); } set { SetValue(NeedleThicknessProperty, value); } }
        [Browsable(true)]
        [Description("Get or set the tick ring brush.")]
        [Category("Ticks")]
        public Brush TickRingBrush { get { return GetValue(TickRingBrushProperty) as Brush; } set { SetValue(TickRingBrushProperty, value); } }
        [Description("Get or set the meter font family.")]
        [Browsable(true)]
        [Category("Text")]
        public FontFamily MeterFontFamily { get { return GetValue(MeterFontFamilyProperty) as FontFamily; } set { SetValue(MeterFontFamilyProperty, value); } }
        [Browsable(true)]
        [Category("Text")]
        [Description("Get or set the numeric display font color.")]
        public FontWeight MeterFontWeight { get { return (FontWeight)GetValue(MeterFontWeightProperty); } set { SetValue(MeterFontWeightProperty, value); } }
        [Category("Text")]
        [Browsable(true)]
        [Description("Get or set the meter font style.")]
        public FontStyle MeterFontStyle { get { return (FontStyle)GetValue(MeterFontStyleProperty); } set { SetValue(MeterFontStyleProperty, value); } }
        [Browsable(true)]
        [Category("Text")]
        [Description("Get or set the meter font stretch.")]
        public FontStretch MeterFontStretch { get { return (FontStretch)GetValue(MeterFontStretchProperty); } set { SetValue(MeterFontStretchProperty, value); } }
        [Category("Text")]
        [Description("Get or set the meter font size.")]
        [Browsable(true)]
        public double MeterFontSize { get { return GetValue(MeterFontSizeProperty) == null ? double.NaN : (double)GetValue(MeterFontSizeProperty); } set { SetValue(MeterFontSizeProperty, value); } }
        [Browsable(true)]
        [Description("Get or set the meter background brush.")]
        [Category("Brushes")]
        public Brush MeterBackgroundBrush { get { return GetValue(MeterBackgroundBrushProperty) as Brush; } set { SetValue(MeterBackgroundBrushProperty, value); } }
        [Description("Get or set the meter border brush.")]
        [Browsable(true)]
        [Category("Brushes")]
        public Brush MeterBorderBrush { get { return GetValue(MeterBorderBrushProperty) as Brush; } set { SetValue(MeterBorderBrushProperty, value); } }
        
        // Method called to change Value
        protected override void ChangeValue(double newValue)
        {
            // The range check is inclusive: a value below Minimum or above Maximum leaves both the
            // needle and the readout as they were. The readout is updated only after the needle
            // transform is set, and any exception from either step, including those inside
            // SetDashNumDisplayLabels, is discarded.
            try
            {
                if (newValue > this.Maximum || newValue < this.Minimum)
                    return;
                Polyline polyline = (Template.FindName("PART_Needle", this) as Polyline);
                // The angle is computed before the needle null check, but nothing is applied when
                // the needle is missing. The fixed first argument is specific to this gauge.
                double rotationAngle = GenericHelperClass.GetRotationAngle(240.06906077348, this.Maximum, this.Minimum, newValue);
                RotateTransform rt = new RotateTransform(rotationAngle, 400, 400);
                if (polyline == null)
                    return;
                polyline.RenderTransform = rt;
                // The invariant culture always writes '.' as the decimal point, which is the
                // character SetDashNumDisplayLabels splits on. With a ',' culture, 1234.5 would
                // become "1234,5", a single six-character piece shown whole.
                SetDashNumDisplayLabels(newValue.ToString(CultureInfo.InvariantCulture));
            }
            catch { }
        }
        /// <summary>
        /// Maximum and Minimum are matched by name and rebuild Ticks with 11 as the count argument.
        /// FlowDirection is matched by property identity. Because FlowDirection is inherited, a
        /// change on an ancestor also arrives here. Before the template is applied,
        /// ChangeFlowDirection either finds no labels or throws into its empty catch, and the
        /// Loaded handler applies the direction later.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property.Name == "Maximum" || e.Property.Name == "Minimum")
                this.Ticks = GenericHelperClass.CreateTickStrings(this.Minimum, this.Maximum, 11);
            if (e.Property == System.Windows.FrameworkElement.FlowDirectionProperty)
            {
                ChangeFlowDirection((FlowDirection)e.NewValue);
            }
        }

        /// <summary>
        /// Returns early when no template is set. Otherwise it aligns the labels for the current
        /// FlowDirection, then sets the face margin on all four sides to the outer bevel's
        /// StrokeThickness; for example, a stroke of 20 gives a margin of 20. If either element is
        /// missing or of another type, the margin is left as it is.
        /// </summary>
        private void RacingGauge_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.Template == null)
                return;
            ChangeFlowDirection(this.FlowDirection);

            // Resize the face background brush depending on the outer bevel thickness.
            System.Windows.FrameworkElement face = this.Template.FindName("face", this) as System.Windows.FrameworkElement;
            System.Windows.Shapes.Shape outerBevel = this.Template.FindName("outerbevel", this) as System.Windows.Shapes.Shape;
            if (face != null && outerBevel != null)
                face.Margin = new System.Windows.Thickness(outerBevel.StrokeThickness);
        }
        
        /// <summary>
        /// Acts only when all five labels lbl6 to lbl10 are found; if any one is missing, none is
        /// changed. RightToLeft right-aligns their content and LeftToRight, the only other
        /// FlowDirection value, left-aligns it. Exceptions, such as from a null Template, are
        /// swallowed.
        /// </summary>
        private void ChangeFlowDirection(System.Windows.FlowDirection value)
        {
            try
            {
                System.Windows.Controls.Label lbl6 = this.Template.FindName("lbl6", this) as System.Windows.Controls.Label;
                System.Windows.Controls.Label lbl7 = this.Template.FindName("lbl7", this) as System.Windows.Controls.Label;
                System.Windows.Controls.Label lbl8 = this.Template.FindName("lbl8", this) as System.Windows.Controls.Label;
                System.Windows.Controls.Label lbl9 = this.Template.FindName("lbl9", this) as System.Windows.Controls.Label;
                System.Windows.Controls.Label lbl10 = this.Template.FindName("lbl10", this) as System.Windows.Controls.Label;
                if (lbl6 == null || lbl7 == null || lbl8 == null || lbl9 == null || lbl10 == null)
                    return;
                if (value == System.Windows.FlowDirection.RightToLeft)
                {
                    lbl6.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    lbl7.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    lbl8.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    lbl9.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    lbl10.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                }
                else
                {
                    lbl6.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                    lbl7.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                    lbl8.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                    lbl9.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                    lbl10.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                }
            }
            catch (Exception) { }
        }
        
        /// <summary>
        /// Keeps only the text before the first '.' and puts one character per label, right-aligned
        /// into lblNum1 to lblNum6, blanking the unused leading labels. For example, "1234.5"
        /// yields "1234", four characters, so lblNum1 and lblNum2 become empty and lblNum3 to
        /// lblNum6 show 1, 2, 3, 4. A minus sign counts as a character, so -12 puts '-', '1', '2'
        /// into lblNum4 to lblNum6. More than six characters matches no branch, so all labels keep
        /// their previous content.
        /// </summary>
        private void SetDashNumDisplayLabels(string currentValue)
        {
            // Outputs 6-digit numeric display.
            string[] splitCurrentValue = currentValue.Split(".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            List<string> digitsList = new List<string>();
            System.Windows.Controls.Label lblNum1 = this.Template.FindName("lblNum1", this) as System.Windows.Controls.Label;
            System.Windows.Controls.Label lblNum2 = this.Template.FindName("lblNum2", this) as System.Windows.Controls.Label;
            System.Windows.Controls.Label lblNum3 = this.Template.FindName("lblNum3", this) as System.Windows.Controls.Label;
            System.Windows.Controls.Label lblNum4 = this.Template.FindName("lblNum4", this) as System.Windows.Controls.Label;
            System.Windows.Controls.Label lblNum5 = this.Template.FindName("lblNum5", this) as System.Windows.Controls.Label;
            System.Windows.Controls.Label lblNum6 = this.Template.FindName("lblNum6", this) as System.Windows.Controls.Label;
            if (lblNum1 == null || lblNum2 == null || lblNum3 == null || lblNum4 == null || lblNum5 == null || lblNum6 == null)
                return;
            // Empty input leaves no pieces after RemoveEmptyEntries, so the method returns before
            // indexing [0].
            if (splitCurrentValue.Length == 0)
                return;
            foreach (char digit in splitCurrentValue[0])
                digitsList.Add(digit.ToString());
            // Each branch shifts the characters right by six minus the count and blanks the labels
            // in front of them.
            if (digitsList.Count == 6)
            {
                lblNum1.Content = digitsList[0];
                lblNum2.Content = digitsList[1];
                lblNum3.Content = digitsList[2];
                lblNum4.Content = digitsList[3];
                lblNum5.Content = digitsList[4];
                lblNum6.Content = digitsList[5];
            }
            else if (digitsList.Count == 5)
            {
                lblNum1.Content = "";
                lblNum2.Content = digitsList[0];
                lblNum3.Content = digitsList[1];
                lblNum4.Content = digitsList[2];
                lblNum5.Content = digitsList[3];
                lblNum6.Content = digitsList[4];
            }
            else if (digitsList.Count == 4)
            {
                lblNum1.Content = "";
                lblNum2.Content = "";
                lblNum3.Content = digitsList[0];
                lblNum4.Content = digitsList[1];
                lblNum5.Content = digitsList[2];
                lblNum6.Content = digitsList[3];
            }
            else if (digitsList.Count == 3)
            {
                lblNum1.Content = "";
                lblNum2.Content = "";
                lblNum3.Content = "";
                lblNum4.Content = digitsList[0];
                lblNum5.Content = digitsList[1];
                lblNum6.Content = digitsList[2];
            }
            else if (digitsList.Count == 2)
            {
                lblNum1.Content = "";
                lblNum2.Content = "";
                lblNum3.Content = "";
                lblNum4.Content = "";
                lblNum5.Content = digitsList[0];
                lblNum6.Content = digitsList[1];
            }
            else if (digitsList.Count == 1)
            {
                lblNum1.Content = "";
                lblNum2.Content = "";
                lblNum3.Content = "";
                lblNum4.Content = "";
                lblNum5.Content = "";
                lblNum6.Content = digitsList[0];
            }
        }

    }
}
