/*
 * Holds the settings of an LED indicator as WPF dependency properties, so a style or control
 * template can bind to them. Each setting pairs a static registration with a CLR wrapper. The
 * registration fixes the type and the default that applies until a style, binding or local value
 * supplies another. The wrapper only calls GetValue or SetValue, because bindings and styles set
 * the property store directly and skip the wrapper. The constructor passes a style name to the
 * base class, and every property change is routed through the OnPropertyChanged override.
 * Attributes on each wrapper control how it is shown in a designer property grid.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace ZalveFen.Common.BaseClasses
{
    /// <summary>
    /// Defines a base class for LED display controls.
    /// </summary>
    [DefaultProperty("LEDDisplayValue")]
    public class LEDDisplayBase : ControlBase
    {
        /// <summary>
        /// The style name is passed unchanged to the ControlBase constructor; this class does no
        /// setup of its own, so every setting starts at its registered default.
        /// </summary>
        public LEDDisplayBase(string StyleName)
            : base(StyleName)
        {

        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Keeping the base call keeps the framework's handling of property changes, such as
            // layout invalidation and change notification. A subclass that overrides this must
            // call it too.
            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Background 1 brush.
        /// </summary>
        /// <remarks>
        /// This is a background 1 brush.
        /// </remarks>
        public static readonly DependencyProperty Background1Property
        = DependencyProperty.Register("Background1", typeof(Brush), typeof(LEDDisplayBase), new PropertyMetadata(new SolidColorBrush(Colors.DimGray)));

        /// <summary>
        /// Defaults to a DimGray solid brush. That single brush instance is the default for every
        /// control that has no value of its own, so it must not be changed in place to restyle one
        /// control.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the background 1.")]
        [Category("Brushes")]
        public Brush Background1
        {
            // The "as" cast returns null instead of throwing when the stored value is null or not
            // a Brush.
            get { return GetValue(Background1Property) as Brush; }
            set { SetValue(Background1Property, value); }
        }

        /// <summary>
        /// Background 2 brush.
        /// </summary>
        /// <remarks>
        /// This is a background 2 brush.
        /// </remarks>
        public static readonly DependencyProperty Background2Property
        = DependencyProperty.Register("Background2", typeof(Brush), typeof(LEDDisplayBase), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to null, so anything bound to it paints nothing until a brush is assigned.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the background 2.")]
        [Category("Brushes")]
        public Brush Background2
        {
            get { return GetValue(Background2Property) as Brush; }
            set { SetValue(Background2Property, value); }
        }

        /// <summary>
        /// Border brush 1.
        /// </summary>
        /// <remarks>
        /// This is a border brush 1.
        /// </remarks>
        public static readonly DependencyProperty BorderBrush1Property
        = DependencyProperty.Register("BorderBrush1", typeof(Brush), typeof(LEDDisplayBase), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        /// <summary>
        /// Defaults to a black solid brush shared as the default by all instances; assign a new
        /// brush rather than editing that one.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the border brush 1.")]
        [Category("Brushes")]
        public Brush BorderBrush1
        {
            get { return GetValue(BorderBrush1Property) as Brush; }
            set { SetValue(BorderBrush1Property, value); }
        }


        /// <summary>
        /// Thickness of border 1.
        /// </summary>
        /// <remarks>
        /// This is the thickness of border 1.
        /// </remarks>
        public static readonly DependencyProperty BorderThickness1Property
        = DependencyProperty.Register("BorderThickness1", typeof(Thickness), typeof(LEDDisplayBase), new PropertyMetadata(new Thickness(5.0)));

        /// <summary>
        /// Defaults to a uniform Thickness of 5 on all four sides. It is listed under Appearance,
        /// not Brushes, because it is a size, not a paint.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the border thickness 1.")]
        [Category("Appearance")]
        public Thickness BorderThickness1
        {
            // A direct unboxing cast is fine here because Thickness is a value type and the
            // registration always supplies a default.
            get { return (Thickness)GetValue(BorderThickness1Property); }
            set { SetValue(BorderThickness1Property, value); }
        }

        /// <summary>
        /// Border brush 2.
        /// </summary>
        /// <remarks>
        /// This is a border brush 2.
        /// </remarks>
        public static readonly DependencyProperty BorderBrush2Property
        = DependencyProperty.Register("BorderBrush2", typeof(Brush), typeof(LEDDisplayBase), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        /// <summary>
        /// Defaults to its own black brush instance, separate from BorderBrush1's, so the two
        /// borders can be recoloured independently.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the border brush 2.")]
        [Category("Brushes")]
        public Brush BorderBrush2
        {
            get { return GetValue(BorderBrush2Property) as Brush; }
            set { SetValue(BorderBrush2Property, value); }
        }

        /// <summary>
        /// Padding for LED.
        /// </summary>
        /// <remarks>
        /// This is the padding for LED.
        /// </remarks>
        public static readonly DependencyProperty PaddingLEDProperty =
                    DependencyProperty.Register("PaddingLED", typeof(Thickness), typeof(LEDDisplayBase), new PropertyMetadata(new Thickness(50)));

        /// <summary>
        /// Defaults to a uniform Thickness of 50 on every side. This is a large inset, so in a
        /// small control the LED area can shrink to little or nothing.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the padding LED.")]
        [Category("Appearance")]
        public Thickness PaddingLED
        {
            get { return (Thickness)GetValue(PaddingLEDProperty); }
            set { SetValue(PaddingLEDProperty, value); }
        }

        /// <summary>
        /// Thickness of stroke.
        /// </summary>
        /// <remarks>
        /// This is the thickness of stroke.
        /// </remarks>
        public static readonly DependencyProperty StrokeThicknessProperty =
                    DependencyProperty.Register("StrokeThickness", typeof(double), typeof(LEDDisplayBase), new PropertyMetadata(2.0));

        /// <summary>
        /// Defaults to 2.0, given as a double literal; an int literal such as 2 would fail the type
        /// check when the property is registered.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the stroke thickness.")]
        [Category("Appearance")]
        public double StrokeThickness
        {
            get
            {
                // GetValue returns the value boxed as an object; it is tested for null before it
                // is unboxed.
                object value = GetValue(StrokeThicknessProperty);
                // If the value is null, the getter returns NaN instead of unboxing null, which
                // would throw. Otherwise it calls GetValue again and unboxes that result, so the
                // value it returns comes from the second read.
                return value == null ? double.NaN : (double)GetValue(StrokeThicknessProperty);
            }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Corner for border 1 and border 2.
        /// </summary>
        /// <remarks>
        /// This is the corner radius for border.
        /// </remarks>
        public static readonly DependencyProperty CornerRadiusProperty =
                    DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(LEDDisplayBase), new PropertyMetadata(new CornerRadius(0)));

        /// <summary>
        /// Defaults to a CornerRadius of 0 on all four corners, which gives square corners. It is a
        /// separate setting from CornerRadius1 and CornerRadius2.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the corner radius.")]
        [Category("Appearance")]
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// Corner for border 1.
        /// </summary>
        /// <remarks>
        /// This is the corner border 1.
        /// </remarks>
        public static readonly DependencyProperty CornerRadius1Property =
                    DependencyProperty.Register("CornerRadius1", typeof(CornerRadius), typeof(LEDDisplayBase), new PropertyMetadata(new CornerRadius(3)));

        /// <summary>
        /// Defaults to a uniform radius of 3, giving slightly rounded corners.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the corner radius 1.")]
        [Category("Appearance")]
        public CornerRadius CornerRadius1
        {
            get { return (CornerRadius)GetValue(CornerRadius1Property); }
            set { SetValue(CornerRadius1Property, value); }
        }
        
        /// <summary>
        /// Corner for LED.
        /// </summary>
        /// <remarks>
        /// This is the corner radius for LED.
        /// </remarks>
        public static readonly DependencyProperty CornerRadius2Property =
                    DependencyProperty.Register("CornerRadius2", typeof(CornerRadius), typeof(LEDDisplayBase), new PropertyMetadata(new CornerRadius(300)));

        /// <summary>
        /// Defaults to a uniform radius of 300, far larger than the default radius of 3 for
        /// CornerRadius1, which gives a strongly rounded shape.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the corner radius 2.")]
        [Category("Appearance")]
        public CornerRadius CornerRadius2
        {
            get { return (CornerRadius)GetValue(CornerRadius2Property); }
            set { SetValue(CornerRadius2Property, value); }
        }

        /// <summary>
        /// Glare brush.
        /// </summary>
        /// <remarks>
        /// This is a glare brush.
        /// </remarks>
        public static readonly DependencyProperty GlareBrushProperty =
                    DependencyProperty.Register("GlareBrush", typeof(Brush), typeof(LEDDisplayBase), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to null, so no glare is drawn unless a brush is supplied. Unlike the other
        /// brushes, it is grouped under Appearance.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the glare brush effect.")]
        [Category("Appearance")]
        public Brush GlareBrush
        {
            get { return GetValue(GlareBrushProperty) as Brush; }
            set { SetValue(GlareBrushProperty, value); }
        }

        /// <summary>
        /// LED brush.
        /// </summary>
        /// <remarks>
        /// This is a LED brush color.
        /// </remarks>
        public static readonly DependencyProperty LEDBrushProperty
        = DependencyProperty.Register("LEDBrush", typeof(Brush), typeof(LEDDisplayBase), new PropertyMetadata(new SolidColorBrush(Colors.Red)));

        /// <summary>
        /// Defaults to a red solid brush shared as the default by all instances.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the LED brush.")]
        [Category("Brushes")]
        public Brush LEDBrush
        {
            get { return GetValue(LEDBrushProperty) as Brush; }
            set { SetValue(LEDBrushProperty, value); }
        }

        /// <summary>
        /// Brightness of LED.
        /// </summary>
        /// <remarks>
        /// This is the brightness of LED.
        /// </remarks>
        public static readonly DependencyProperty LEDBrightnessProperty =
                        DependencyProperty.Register("LEDBrightness", typeof(double), typeof(LEDDisplayBase), new PropertyMetadata(1.0));

        /// <summary>
        /// Defaults to 1.0. This class sets no range, so any double, including values above 1 or
        /// below 0, is stored as given.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the LED brightness.")]
        [Category("Appearance")]
        public double LEDBrightness
        {
            get
            {
                object value = GetValue(LEDBrightnessProperty);
                // Uses the same null check as StrokeThickness: NaN if GetValue returns null,
                // otherwise the unboxed double from a second GetValue call.
                return value == null ? double.NaN : (double)GetValue(LEDBrightnessProperty);
            }
            set { SetValue(LEDBrightnessProperty, value); }
        }

        /// <summary>
        /// Property to pulse on.
        /// </summary>
        /// <remarks>
        /// This is the property to enable pulse on.
        /// </remarks>
        public static readonly DependencyProperty LEDPulseProperty =
                        DependencyProperty.Register("LEDPulse", typeof(bool), typeof(LEDDisplayBase), new PropertyMetadata(false));

        /// <summary>
        /// Defaults to false. The value is only stored here; any effect depends on what reads
        /// LEDPulse.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the LED pulse.")]
        [Category("Appearance")]
        public bool LEDPulse
        {
            // Unboxing to bool is done directly, with no null fallback like the numeric wrappers
            // have.
            get { return (bool)GetValue(LEDPulseProperty); }
            set { SetValue(LEDPulseProperty, value); }
        }

        /// <summary>
        /// Pulse delay of LED.
        /// </summary>
        /// <remarks>
        /// This is the pulse delay of LED.
        /// </remarks>
        public static readonly DependencyProperty LEDPulseDelayProperty =
                        DependencyProperty.Register("LEDPulseDelay", typeof(int), typeof(LEDDisplayBase), new PropertyMetadata(200));

        /// <summary>
        /// Defaults to 200. No unit or range is enforced in this class, so zero or negative values
        /// are stored unchanged.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the pulse delay.")]
        [Category("Appearance")]
        public int LEDPulseDelay
        {
            get
            {
                object value = GetValue(LEDPulseDelayProperty);
                // Returns int.MinValue instead of NaN when GetValue gives null, since int has no
                // NaN. Callers can treat that value as meaning "no delay available".
                return value == null ? int.MinValue : (int)GetValue(LEDPulseDelayProperty);
            }
            set { SetValue(LEDPulseDelayProperty, value); }
        }

        /// <summary>
        /// Opacity of LED.
        /// </summary>
        /// <remarks>
        /// This is the opacity when LED off properly.
        /// </remarks>
        public static readonly DependencyProperty LEDOffOpacityProperty =
                        DependencyProperty.Register("LEDOffOpacity", typeof(double), typeof(LEDDisplayBase), new PropertyMetadata(0.1));

        /// <summary>
        /// Defaults to 0.1. No limit is set here; values outside 0 to 1 are stored as given.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the LED off opacity.")]
        [Category("Appearance")]
        public double LEDOffOpacity
        {
            get
            {
                object value = GetValue(LEDOffOpacityProperty);
                // Uses the same fallback as the other double settings: NaN when GetValue returns
                // null, otherwise the unboxed value from a second GetValue call.
                return value == null ? double.NaN : (double)GetValue(LEDOffOpacityProperty);
            }
            set { SetValue(LEDOffOpacityProperty, value); }
        }       
    }
}
