/*
 * Shows the current date or time as text that a DispatcherTimer rewrites on the UI thread. Loaded
 * starts the timer and Unloaded stops it. On each tick the handler looks up the template's
 * contentControl part once, caches it, and sets its Content to DateTime.Now formatted with
 * DateTimeFormat. Changing UpdateRate or DateTimeFormat replaces the timer. Choosing a
 * DateTimeFormats value writes the matching pattern into DateTimeFormat, which replaces the timer
 * in turn, and the remaining properties carry shapes and brushes for the template.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.ComponentModel;

namespace ZalveFen.MiscControls {
    public class DateTimeDisplay : ZalveFen.Common.BaseClasses.MiscControlBase {
        #region Fields
        /// <summary>
        /// Tick interval in milliseconds, default 50; it is rounded to a whole number when the
        /// timer is built.
        /// </summary>
        public static DependencyProperty UpdateRateProperty;
        public static DependencyProperty DateTimeFormatProperty;
        public static DependencyProperty CornerRadiusProperty;
        public static DependencyProperty InnerCornerRadiusProperty;
        public static DependencyProperty DateTimeFormatsProperty;
        public static DependencyProperty InnerBorderBrushProperty;
        public static DependencyProperty InnerBorderThicknessProperty;
        public static DependencyProperty GlareBrushProperty;
        public static DependencyProperty GlareOpacityMaskProperty;
        /// <summary>
        /// The current timer. CreateTimer stops the previous one before replacing it, so only the
        /// newest timer still ticks.
        /// </summary>
        private DispatcherTimer _timer = null;
        /// <summary>
        /// Template part found on the first tick after a template exists, then reused on later
        /// ticks without another lookup.
        /// </summary>
        private ContentControl _contentControl = null;
        #endregion

        #region Constructors
        /// <summary>
        /// Only hooks Loaded and Unloaded. The timer is created later, when the control loads or a
        /// property change below forces it.
        /// </summary>
        public DateTimeDisplay()
            : base("ZalveFen.MiscControls.DateTimeDisplay") {
            try {
                this.Loaded += new RoutedEventHandler(DateTimeDisplay_Loaded);
                this.Unloaded += new RoutedEventHandler(DateTimeDisplay_Unloaded);
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Metadata defaults are single shared instances, so every display that keeps the default
        /// BorderBrush or InnerBorderBrush shares one brush object.
        /// </summary>
        static DateTimeDisplay() {
            UpdateRateProperty = DependencyProperty.Register("UpdateRate", typeof(double), typeof(DateTimeDisplay), new PropertyMetadata(50.0));
            DateTimeFormatProperty = DependencyProperty.Register("DateTimeFormat", typeof(string), typeof(DateTimeDisplay), new PropertyMetadata("hh:mm:ss"));
            CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(DateTimeDisplay), new PropertyMetadata(new CornerRadius(20.0)));
            InnerCornerRadiusProperty = DependencyProperty.Register("InnerCornerRadius", typeof(CornerRadius), typeof(DateTimeDisplay), new PropertyMetadata(new CornerRadius(20.0)));
            DateTimeFormatsProperty = DependencyProperty.Register("DateTimeFormats", typeof(DateTimeFormats), typeof(DateTimeDisplay), new PropertyMetadata(DateTimeFormats.Custom));
            // Linear gradient from black to white at a 45-degree angle.
            InnerBorderBrushProperty = DependencyProperty.Register("InnerBorderBrush", typeof(Brush), typeof(DateTimeDisplay), new PropertyMetadata(new LinearGradientBrush(Colors.Black, Colors.White, 45.0)));
            InnerBorderThicknessProperty = DependencyProperty.Register("InnerBorderThickness", typeof(Thickness), typeof(DateTimeDisplay), new PropertyMetadata(new Thickness(5.0)));
            GlareBrushProperty = DependencyProperty.Register("GlareBrush", typeof(Brush), typeof(DateTimeDisplay), new PropertyMetadata(null));
            GlareOpacityMaskProperty = DependencyProperty.Register("GlareOpacityMask", typeof(Brush), typeof(DateTimeDisplay), new PropertyMetadata(null));

            // Default BorderBrush: a radial gradient centred left of and above the middle at
            // (0.37, 0.45), with its origin at (0.55, 0.5). It runs from light slate gray through
            // white smoke to dark slate gray at the rim.
            RadialGradientBrush radialGradientBrush = new RadialGradientBrush();
            radialGradientBrush.RadiusX = 0.65;
            radialGradientBrush.RadiusY = 0.67;
            radialGradientBrush.Center = new Point(0.37, 0.45);
            radialGradientBrush.GradientOrigin = new Point(0.55, 0.5);
            GradientStop gradientStop0 = new GradientStop(Colors.LightSlateGray, 0.0);
            GradientStop gradientStop50 = new GradientStop(Colors.WhiteSmoke, 0.5);
            GradientStop gradientStop100 = new GradientStop(Colors.DarkSlateGray, 1.0);
            radialGradientBrush.GradientStops.Add(gradientStop0);
            radialGradientBrush.GradientStops.Add(gradientStop50);
            radialGradientBrush.GradientStops.Add(gradientStop100);

            Control.VerticalContentAlignmentProperty.OverrideMetadata(typeof(DateTimeDisplay), new FrameworkPropertyMetadata(VerticalAlignment.Center));
            Control.HorizontalContentAlignmentProperty.OverrideMetadata(typeof(DateTimeDisplay), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
            Control.BackgroundProperty.OverrideMetadata(typeof(DateTimeDisplay), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.DimGray)));
            Control.BorderBrushProperty.OverrideMetadata(typeof(DateTimeDisplay), new FrameworkPropertyMetadata(radialGradientBrush));
            Control.BorderThicknessProperty.OverrideMetadata(typeof(DateTimeDisplay), new FrameworkPropertyMetadata(new Thickness(15.0)));
            Control.FontFamilyProperty.OverrideMetadata(typeof(DateTimeDisplay), new FrameworkPropertyMetadata(new FontFamily("Arial")));
            Control.ForegroundProperty.OverrideMetadata(typeof(DateTimeDisplay), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.White)));
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Runs on every load, so a control that is unloaded and loaded again gets a fresh, running
        /// timer.
        /// </summary>
        private void DateTimeDisplay_Loaded(object sender, RoutedEventArgs e) {
            CreateTimer();
        }

        /// <summary>
        /// Only stops the timer, and _timer keeps the stopped instance. This relies on Loaded or a
        /// property change having created a timer first.
        /// </summary>
        private void DateTimeDisplay_Unloaded(object sender, RoutedEventArgs e) {
            _timer.Stop();
        }

        /// <summary>
        /// Template can still be null on early ticks, because OnPropertyChanged can start the timer
        /// before the control loads; the lookup then waits for a later tick.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e) {
            if (_contentControl == null && Template != null)
                _contentControl = Template.FindName("contentControl", this) as ContentControl;

            if (_contentControl != null) {
                try {
                    // A null format falls back to the general "G" pattern. An invalid pattern
                    // throws FormatException, which is swallowed so the text keeps its last value.
                    // For example, at 14:05:09 the default "hh:mm:ss" gives "02:05:09", since hh
                    // is the 12-hour hour.
                    _contentControl.Content = DateTime.Now.ToString(DateTimeFormat);
                } catch (Exception) {
                }
            }

        }
        #endregion

        #region Properties
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the Glare Opacity Mask.")]
        public Brush GlareOpacityMask {
            get {
                return (Brush)GetValue(GlareOpacityMaskProperty);
            }
            set {
                SetValue(GlareOpacityMaskProperty, value);
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [Description("Get or set the Glare Brush effect.")]
        public Brush GlareBrush {
            get {
                return (Brush)GetValue(GlareBrushProperty);
            }
            set {
                SetValue(GlareBrushProperty, value);
            }
        }

        [Description("Get or set the Inner Border Thickness.")]
        [Browsable(true)]
        [Category("Appearance")]
        public Thickness InnerBorderThickness {
            get {
                return (Thickness)GetValue(InnerBorderThicknessProperty);
            }
            set {
                SetValue(InnerBorderThicknessProperty, value);
            }
        }

        [Category("Brushes")]
        [Browsable(true)]
        [Description("Get or set the Inner Border Brush.")]
        public Brush InnerBorderBrush {
            get {
                return (Brush)GetValue(InnerBorderBrushProperty);
            }
            set {
                SetValue(InnerBorderBrushProperty, value);
            }
        }

        /// <summary>
        /// The setter does no checks. NaN, negative or out-of-range values throw from CreateTimer,
        /// which runs inside the property change that this setter triggers.
        /// </summary>
        [Description("Get or set the Update Rate.")]
        [Browsable(true)]
        [Category("Miscellaneous")]
        public double UpdateRate {
            get {
                if (GetValue(UpdateRateProperty) == null)
                    return double.NaN;

                return (double)GetValue(UpdateRateProperty);
            }
            set {
                SetValue(UpdateRateProperty, value);
            }
        }

        /// <summary>
        /// Takes any standard or custom .NET date and time format string. Setting it directly
        /// leaves DateTimeFormats unchanged, so the two can disagree.
        /// </summary>
        [Browsable(true)]
        [Category("Miscellaneous")]
        [Description("Get or set the Date / Time Format String via a string.")]
        public string DateTimeFormat {
            get {
                return (string)GetValue(DateTimeFormatProperty);
            }
            set {
                SetValue(DateTimeFormatProperty, value);
            }
        }

        /// <summary>
        /// A change here makes OnPropertyChanged overwrite DateTimeFormat with the mapped pattern.
        /// Setting the value it already holds raises no change and writes nothing.
        /// </summary>
        [Description("Get or set the Date / Time Format String via an enum.")]
        [Category("Miscellaneous")]
        [Browsable(true)]
        public DateTimeFormats DateTimeFormats {
            get {
                return (DateTimeFormats)GetValue(DateTimeFormatsProperty);
            }
            set {
                SetValue(DateTimeFormatsProperty, value);
            }
        }

        [Category("Appearance")]
        [Description("Get or set the Corner Radius.")]
        [Browsable(true)]
        public CornerRadius CornerRadius {
            get {
                return (CornerRadius)GetValue(CornerRadiusProperty);
            }
            set {
                SetValue(CornerRadiusProperty, value);
            }
        }

        [Category("Appearance")]
        [Description("Get or set the Inner Corner Radius.")]
        [Browsable(true)]
        public CornerRadius InnerCornerRadius {
            get {
                return (CornerRadius)GetValue(InnerCornerRadiusProperty);
            }
            set {
                SetValue(InnerCornerRadiusProperty, value);
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// UpdateRate and DateTimeFormat changes both replace the timer. A DateTimeFormats change
        /// reaches CreateTimer indirectly: the switch assigns DateTimeFormat, which re-enters this
        /// method under the first branch, unless the new pattern equals the current one.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            base.OnPropertyChanged(e);
            if (e.Property == UpdateRateProperty
                || e.Property == DateTimeFormatProperty) {
                CreateTimer();
            } else if (e.Property == DateTimeFormatsProperty) {
                // Custom and HourMinuteSecond both map to "hh:mm:ss", and an enum value with no
                // case leaves DateTimeFormat as it was. The single-letter patterns are .NET
                // standard formats that follow the current culture: for example "t" is short time,
                // "r" RFC1123 and "s" sortable.
                switch (this.DateTimeFormats) {
                    case DateTimeFormats.Custom:
                        DateTimeFormat = "hh:mm:ss"; break;
                    case DateTimeFormats.DayMonth:
                        DateTimeFormat = "d MMMM"; break;
                    case DateTimeFormats.DefaultDateTime:
                        DateTimeFormat = "g"; break;
                    case DateTimeFormats.DefaultDateTimeLong:
                        DateTimeFormat = "G"; break;
                    case DateTimeFormats.FullDateTime:
                        DateTimeFormat = "f"; break;
                    case DateTimeFormats.FullDateTimeLong:
                        DateTimeFormat = "F"; break;
                    case DateTimeFormats.HourMinuteSecond:
                        DateTimeFormat = "hh:mm:ss"; break;
                    case DateTimeFormats.LongDate:
                        DateTimeFormat = "D"; break;
                    case DateTimeFormats.LongTime:
                        DateTimeFormat = "T"; break;
                    case DateTimeFormats.MonthDay:
                        DateTimeFormat = "M"; break;
                    case DateTimeFormats.RFC1123Date:
                        DateTimeFormat = "r"; break;
                    case DateTimeFormats.ShortDate:
                        DateTimeFormat = "d"; break;
                    case DateTimeFormats.ShortTime:
                        DateTimeFormat = "t"; break;
                    case DateTimeFormats.SortableDate:
                        DateTimeFormat = "s"; break;
                    case DateTimeFormats.UniversalLocalTime:
                        DateTimeFormat = "u"; break;
                    case DateTimeFormats.UniversalGMT:
                        DateTimeFormat = "U"; break;
                    case DateTimeFormats.YearMonth:
                        DateTimeFormat = "Y"; break;

                }
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Each call builds a DispatcherTimer on the calling thread's dispatcher and starts it at
        /// once, whether or not the control is loaded. The old timer is stopped, but its Tick
        /// handler stays attached.
        /// </summary>
        private void CreateTimer() {
            if (_timer != null)
                _timer.Stop();

            _timer = new DispatcherTimer();
            // Convert.ToInt32 rounds to the nearest integer with ties to even, so 50.0 gives 50 ms
            // and 12.5 gives 12 ms. NaN or out-of-range values throw OverflowException, and the
            // Interval setter rejects a negative result.
            _timer.Interval = new TimeSpan(0, 0, 0, 0, Convert.ToInt32(UpdateRate));
            // The handler is attached to the new timer, and the stopped one never ticks again, so
            // _timer_Tick runs from one timer at a time.
            _timer.Tick += new EventHandler(_timer_Tick);
            _timer.Start();
        }
        #endregion
    }
}
