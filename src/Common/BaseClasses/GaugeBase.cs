using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZalveFen.Common.HelperClasses;

namespace ZalveFen.Common.BaseClasses
{
    /// <summary>
    /// Gauge base defines all the properties that are shared across all the gauges.
    /// </summary>
    [DefaultProperty("Value")]
    public class GaugeBase : ControlBase
    {
        #region Constructor
        /// <summary>
        /// Gauge base class constructor
        /// </summary>
        /// <param name="StyleName"></param>
        public GaugeBase(string StyleName)
            : base(StyleName)
        {
            // Add Loaded event handler
            this.Loaded += new RoutedEventHandler(GaugeBase_Loaded);
        }
        #endregion Constructor

        #region Public Properties
        /// <summary>
        /// Gets or sets the brush used to indicate the value of the gauge.
        /// </summary>
        /// <remarks>This must be implemented in the template for each gauge.</remarks>
        [Category("Needle")]
        [Browsable(true)]
        [Description("Get or set the gauges pointer brush color.")]
        public Brush NeedleBrush
        {
            get { return GetValue(NeedleBrushProperty) as Brush; }
            set { SetValue(NeedleBrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value for the center point of the gauge.
        /// </summary>
        [Description("Get or set the center cap color.")]
        [Browsable(true)]
        [Category("Brushes")]
        public Brush CenterCapBrush
        {
            get { return GetValue(CenterCapBrushProperty) as Brush; }
            set { SetValue(CenterCapBrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets the brush used on the center cap border.
        /// </summary>
        [Category("Brushes")]
        [Browsable(true)]
        [Description("Get or set the center cap border color.")]
        public Brush CenterCapBorderBrush
        {
            get { return GetValue(CenterCapBorderBrushProperty) as Brush; }
            set { SetValue(CenterCapBorderBrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text to show on the gauge.
        /// </summary>
        [Description("Get or set the text on gauge.")]
        [Browsable(true)]
        [Category("Text")]
        public string Caption
        {
            get { return GetValue(CaptionProperty) as string; }
            set { SetValue(CaptionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the brush of the main gauge caption (text).
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the main gauge text brush.")]
        [Category("Text")]
        public Brush CaptionBrush
        {
            get { return GetValue(CaptionBrushProperty) as Brush; }
            set { SetValue(CaptionBrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets the gauge value.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the gauges current value.")]
        [Category("Value")]
        public double Value
        {
            get
            {
                if (GetValue(ValueProperty) == null)
                    return double.NaN;
                return (double)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
                ChangeValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the gauge maximum value.
        /// </summary>
        [Browsable(true)]
        [Category("Value")]
        [Description("Get or set the gauges maximum value.")]
        public double Maximum
        {
            get
            {
                if (GetValue(MaximumProperty) == null)
                    return double.NaN;
                return (double)GetValue(MaximumProperty);
            }
            set
            {
                SetValue(MaximumProperty, value);
                ChangeValue(Value);
            }
        }

        /// <summary>
        /// Gets or sets the gauge minimum value.
        /// </summary>
        [Description("Get or set the gauges minimum value.")]
        [Browsable(true)]
        [Category("Value")]
        public double Minimum
        {
            get
            {
                if (GetValue(MinimumProperty) == null)
                    return double.NaN;
                return (double)GetValue(MinimumProperty);
            }
            set
            {
                SetValue(MinimumProperty, value);
                ChangeValue(Value);
            }
        }

        /// <summary>
        /// Gets or sets the border thickness around the gauge.
        /// </summary>
        [Category("Appearance")]
        [Browsable(true)]
        [Description("Get or set the main outer border thickness.")]
        public double StrokeThickness
        {
            get
            {
                if (GetValue(StrokeThicknessProperty) == null)
                    return double.NaN;
                return (double)GetValue(StrokeThicknessProperty);
            }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets the gauge glare (back color)
        /// </summary>
        [Description("Get or set the outside back of gauge color.")]
        [Browsable(true)]
        [Category("Appearance")]
        public Brush GlareBrush
        {
            get { return GetValue(GlareBrushProperty) as Brush; }
            set { SetValue(GlareBrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets the border brush around the gauge.
        /// </summary>
        [Description("Get or set the inner border color.")]
        [Category("Brushes")]
        [Browsable(true)]
        public Brush InnerBorderBrush
        {
            get { return GetValue(InnerBorderBrushProperty) as Brush; }
            set { SetValue(InnerBorderBrushProperty, value); }
        }

        /// <summary>
        /// Gets ot sets the brush used when tick marks on the gauge
        /// </summary>
        [Description("Get or set the gauges brush for tick color.")]
        [Browsable(true)]
        [Category("Ticks")]
        public Brush TickBrush
        {
            get { return GetValue(TickBrushProperty) as Brush; }
            set { SetValue(TickBrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets the positions of the tick marks on the gauge.
        /// </summary>
        [Category("Ticks")]
        [Description("Get or set the gauges ticks.")]
        [Browsable(true)]
        public Object Ticks
        {
            get { return GetValue(TicksProperty); }
            set
            {
                SetValue(TicksProperty, value);
                SetTickLabels(Ticks);
            }
        }

        /// <summary>
        /// Gets or sets the font family name for the gauge caption.
        /// </summary>
        [Category("Text")]
        [Description("Get or set the captions font family.")]
        [Browsable(true)]
        public FontFamily CaptionFontFamily
        {
            get { return GetValue(CaptionFontFamilyProperty) as FontFamily; }
            set { SetValue(CaptionFontFamilyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the weight for the gauge caption.
        /// </summary>
        [Browsable(true)]
        [Category("Text")]
        [Description("Get or set the captions font weight.")]
        public FontWeight CaptionFontWeight
        {
            get { return (FontWeight)GetValue(CaptionFontWeightProperty); }
            set { SetValue(CaptionFontWeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style for the gauge caption.
        /// </summary>
        /// To get more information about the properties of this style please check out the following link:
        ///https://msdn.microsoft.com/en-us/library/system.windows.fontstyle(v=vs.110).aspx
        [Category("Text")]
        [Description("Get or set the captions font style.")]
        [Browsable(true)]
        public FontStyle CaptionFontStyle
        {
            get { return (FontStyle)GetValue(CaptionFontStyleProperty); }
            set { SetValue(CaptionFontStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font stretch for the gauge caption.
        /// </summary>
        ///  To get more information about the propertiesm of this styles please check out the following link:
        ///https://msdn.microsoft.com/en-us/library/system.windows.fontstretch(v=vs.110).aspx
        [Category("Text")]
        [Browsable(true)]
        [Description("Get or set the captions font stretch.")]
        public FontStretch CaptionFontStretch
        {
            get { return (FontStretch)GetValue(CaptionFontStretchProperty); }
            set { SetValue(CaptionFontStretchProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font size of the gauge caption.
        /// </summary>
        [Description("Get or set the captions font size.")]
        [Category("Text")]
        [Browsable(true)]
        public double CaptionFontSize
        {
            get
            {
                if (GetValue(CaptionFontSizeProperty) == null)
                    return double.NaN;
                return (double)GetValue(CaptionFontSizeProperty);
            }
            set { SetValue(CaptionFontSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the corner radius for the main border.
        /// </summary>
        [Description("Get or set the corner radius for the main border.")]
        [Category("Appearance")]
        [Browsable(true)]
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// Gets or sets the gauges inner border corner radius.
        /// </summary>
        [Description("Get or set the corner radius for the inner border.")]
        [Browsable(true)]
        [Category("Appearance")]
        public CornerRadius InnerCornerRadius
        {
            get { return (CornerRadius)GetValue(InnerCornerRadiusProperty); }
            set { SetValue(InnerCornerRadiusProperty, value); }
        }

        /// <summary>
        /// Gets or sets the gauges inner border thickness.
        /// </summary>
        [Category("Appearance")]
        [Browsable(true)]
        [Description("Get or set the inner border thickness.")]
        public Thickness InnerBorderThickness
        {
            get { return (Thickness)GetValue(InnerBorderThicknessProperty); }
            set { SetValue(InnerBorderThicknessProperty, value); }
        }
        #endregion Public Properties

        #region Event Handlers
        private void GaugeBase_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ChangeValue(Value);
            SetTickLabels(Ticks);
        }
        #endregion Event Handlers

        #region Protected Methods
        /// <summary>
        /// Responds to gauge value changes.
        /// </summary>
        /// <param name="newValue"></param>
        /// <remarks>This must be implemented by each gauge.</remarks>
        protected virtual void ChangeValue(double newValue)
        {
        }

        /// <summary>
        /// Sets the values in the tick mark labels.
        /// </summary>
        /// <param name="tickValue">A string of the values for each tick mark.</param>
        /// <remarks>Pass the string parameter in this format "0;1;2;3;4;5;6;7;8;9;10"</remarks>
        protected virtual void SetTickLabels(Object tickValue)
        {
            try
            {
                string[] tickNames = tickValue.ToString().Split(";".ToCharArray());
                if (tickNames.Length != 11)
                    return;
                Label lbl0 = this.Template.FindName("lbl0", this) as Label;
                Label lbl1 = this.Template.FindName("lbl1", this) as Label;
                Label lbl2 = this.Template.FindName("lbl2", this) as Label;
                Label lbl3 = this.Template.FindName("lbl3", this) as Label;
                Label lbl4 = this.Template.FindName("lbl4", this) as Label;
                Label lbl5 = this.Template.FindName("lbl5", this) as Label;
                Label lbl6 = this.Template.FindName("lbl6", this) as Label;
                Label lbl7 = this.Template.FindName("lbl7", this) as Label;
                Label lbl8 = this.Template.FindName("lbl8", this) as Label;
                Label lbl9 = this.Template.FindName("lbl9", this) as Label;
                Label lbl10 = this.Template.FindName("lbl10", this) as Label;
                if (lbl0 == null || lbl1 == null || lbl2 == null || lbl3 == null || lbl4 == null || lbl5 == null || lbl6 == null || lbl7 == null || lbl8 == null || lbl9 == null || lbl10 == null)
                    return;
                lbl0.Content = tickNames[0];
                lbl1.Content = tickNames[1];
                lbl2.Content = tickNames[2];
                lbl3.Content = tickNames[3];
                lbl4.Content = tickNames[4];
                lbl5.Content = tickNames[5];
                lbl6.Content = tickNames[6];
                lbl7.Content = tickNames[7];
                lbl8.Content = tickNames[8];
                lbl9.Content = tickNames[9];
                lbl10.Content = tickNames[10];
            }
            catch (Exception)
            {
                //Label tick format is not correct.
            }
        }
        #endregion Protected Methods

        #region Overrides

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            try
            {
                switch (e.Property.Name)
                {
                    case "Value":
                        ChangeValue((double)e.NewValue);
                        break;
                    case "Maximum":
                    case "Minimum":
                        ChangeValue(Value);
                        break;
                    case "Ticks":
                        if (e.NewValue.ToString().Trim().Length == 0)
                        {
                            Ticks = GenericHelperClass.CreateTickStrings(Minimum, Maximum, 11);
                            break;
                        }

                        SetTickLabels(e.NewValue);
                        break;
                }
            }
            catch (Exception)
            {
                //bad conversion
            }
        }

        #endregion Overrides

        #region Dependency Properties
        public static readonly DependencyProperty NeedleBrushProperty =
            DependencyProperty.Register("NeedleBrush", typeof(Brush), typeof(GaugeBase),
            new PropertyMetadata(new SolidColorBrush(Colors.Red)));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(GaugeBase), new PropertyMetadata(0.0));

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(double), typeof(GaugeBase), new PropertyMetadata(100.0));

        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(double), typeof(GaugeBase), new PropertyMetadata(0.0));

        public static readonly DependencyProperty TickBrushProperty =
            DependencyProperty.Register("TickBrush", typeof(Brush), typeof(GaugeBase),
            new PropertyMetadata(new SolidColorBrush(Colors.White)));

        public static readonly DependencyProperty InnerBorderBrushProperty =
            DependencyProperty.Register("InnerBorderBrush", typeof(Brush), typeof(GaugeBase), new PropertyMetadata(new LinearGradientBrush(Colors.White, Colors.DimGray, 85)));

        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(GaugeBase), new PropertyMetadata(null));

        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(double), typeof(GaugeBase),
            new PropertyMetadata(5.0));

        public static readonly DependencyProperty CenterCapBrushProperty =
            DependencyProperty.Register("CenterCapBrush", typeof(Brush), typeof(GaugeBase),
            new PropertyMetadata(new LinearGradientBrush(Colors.LightGray, Colors.DarkGray, 45)));

        public static readonly DependencyProperty CenterCapBorderBrushProperty =
            DependencyProperty.Register("CenterCapBorderBrush", typeof(Brush), typeof(GaugeBase),
            new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        public static readonly DependencyProperty GlareBrushProperty =
            DependencyProperty.Register("GlareBrush", typeof(Brush), typeof(GaugeBase), new PropertyMetadata(null));

        public static readonly DependencyProperty CaptionBrushProperty =
            DependencyProperty.Register("CaptionBrush", typeof(Brush), typeof(GaugeBase), new PropertyMetadata(Brushes.Black));

        public static readonly DependencyProperty TicksProperty =
            DependencyProperty.Register("Ticks", typeof(Object), typeof(GaugeBase), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty CaptionFontFamilyProperty =
            DependencyProperty.Register("CaptionFontFamily", typeof(FontFamily), typeof(GaugeBase), new PropertyMetadata(new FontFamily("Arial")));

        public static readonly DependencyProperty CaptionFontWeightProperty =
            DependencyProperty.Register("CaptionFontWeight", typeof(FontWeight), typeof(GaugeBase), new PropertyMetadata(FontWeights.Normal));

        public static readonly DependencyProperty CaptionFontStyleProperty =
            DependencyProperty.Register("CaptionFontStyle", typeof(FontStyle), typeof(GaugeBase), new PropertyMetadata(FontStyles.Normal));

        public static readonly DependencyProperty CaptionFontStretchProperty =
            DependencyProperty.Register("CaptionFontStretch", typeof(FontStretch), typeof(GaugeBase), new PropertyMetadata(FontStretches.Normal));

        public static readonly DependencyProperty CaptionFontSizeProperty =
            DependencyProperty.Register("CaptionFontSize", typeof(double), typeof(GaugeBase), new PropertyMetadata(35.0));

        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(GaugeBase), new PropertyMetadata(new CornerRadius(600.0)));

        public static readonly DependencyProperty InnerCornerRadiusProperty =
            DependencyProperty.Register("InnerCornerRadius", typeof(CornerRadius), typeof(GaugeBase), new PropertyMetadata(new CornerRadius(600.0)));

        public static readonly DependencyProperty InnerBorderThicknessProperty =
            DependencyProperty.Register("InnerBorderThickness", typeof(Thickness), typeof(GaugeBase), new PropertyMetadata(new Thickness(10)));
        #endregion Dependency Properties
    }
}
