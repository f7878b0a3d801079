/*
 * Supplies the shared appearance settings and key-press notification for keypad controls built on
 * ControlBase. Each styling value is a WPF dependency property with a type-level default, so one
 * default object serves every instance until a derived type overrides the metadata or a caller
 * sets a value. The CLR properties below only forward to GetValue and SetValue. Derived keypads
 * report input by calling FireOnKeyPressed with a value of their choice, which reaches the
 * handlers added through OnKeyPressed synchronously on the calling thread. The property-change
 * override refuses Stretch for both content alignments by restoring the previous value.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ZalveFen.Common.BaseClasses
{
    /// <summary>
    /// This the base class of all my keypads.
    /// </summary>
    public class KeypadBase : ControlBase
    {
        #region Dependency properties
        /// <summary>
        /// Button background
        /// </summary>
        public static readonly DependencyProperty ButtonBackgroundProperty =
            DependencyProperty.Register("ButtonBackground", typeof(System.Windows.Media.Brush), typeof(KeypadBase),
            new PropertyMetadata(new LinearGradientBrush(Colors.White, Colors.DimGray, 45)));

        /// <summary>
        /// Inner border brush
        /// </summary>
        public static readonly DependencyProperty InnerBorderBrushProperty =
            DependencyProperty.Register("InnerBorderBrush", typeof(System.Windows.Media.Brush), typeof(KeypadBase),
            new PropertyMetadata(new LinearGradientBrush(Colors.WhiteSmoke, Colors.Black, 45)));

        /// <summary>
        /// Inner border thickness
        /// </summary>
        public static readonly DependencyProperty InnerBorderThicknessProperty =
            DependencyProperty.Register("InnerBorderThickness", typeof(System.Windows.Thickness), typeof(KeypadBase),
            new PropertyMetadata(new Thickness(1)));

        /// <summary>
        /// Button border thickness
        /// </summary>
        public static readonly DependencyProperty ButtonBorderThicknessProperty =
            DependencyProperty.Register("ButtonBorderThickness", typeof(Thickness), typeof(KeypadBase),
            new PropertyMetadata(new Thickness(1)));

        /// <summary>
        /// Button inner border thickness
        /// </summary>
        public static readonly DependencyProperty ButtonInnerBorderThicknessProperty =
            DependencyProperty.Register("ButtonInnerBorderThickness",
            typeof(Thickness), typeof(KeypadBase), new PropertyMetadata(new Thickness(1)));

        /// <summary>
        /// Minor button background
        /// </summary>
        public static readonly DependencyProperty MinorButtonBackgroundProperty =
            DependencyProperty.Register("MinorButtonBackground", typeof(System.Windows.Media.Brush),
            typeof(KeypadBase), new PropertyMetadata(new SolidColorBrush(Colors.LightBlue)));

        /// <summary>
        /// Button border brush
        /// </summary>
        public static readonly DependencyProperty ButtonBorderBrushProperty =
            DependencyProperty.Register("ButtonBorderBrush", typeof(Brush), typeof(KeypadBase),
            new PropertyMetadata(new SolidColorBrush(Colors.DimGray)));

        /// <summary>
        /// Button inner border brush
        /// </summary>
        public static readonly DependencyProperty ButtonInnerBorderBrushProperty =
            DependencyProperty.Register("ButtonInnerBorderBrush", typeof(System.Windows.Media.Brush),
            typeof(KeypadBase), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        /// <summary>
        /// Corner radius
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(KeypadBase),
            new PropertyMetadata(new CornerRadius(3)));

        /// <summary>
        /// Inner corner radius
        /// </summary>
        public static readonly DependencyProperty InnerCornerRadiusProperty =
            DependencyProperty.Register("InnerCornerRadius", typeof(CornerRadius), typeof(KeypadBase),
            new PropertyMetadata(new CornerRadius(3)));

        /// <summary>
        /// Button corner radius
        /// </summary>
        public static readonly DependencyProperty ButtonCornerRadiusProperty =
            DependencyProperty.Register("ButtonCornerRadius", typeof(CornerRadius), typeof(KeypadBase),
            new PropertyMetadata(new CornerRadius(125)));

        /// <summary>
        /// Button inner corner radius
        /// </summary>
        public static readonly DependencyProperty ButtonInnerCornerRadiusProperty =
            DependencyProperty.Register("ButtonInnerCornerRadius", typeof(CornerRadius), typeof(KeypadBase),
            new PropertyMetadata(new CornerRadius(0)));

        /// <summary>
        /// Caption
        /// </summary>
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(KeypadBase),
            new PropertyMetadata(""));

        /// <summary>
        /// Keypad padding
        /// </summary>
        public static readonly DependencyProperty PaddingKeypadProperty =
            DependencyProperty.Register("PaddingKeypad", typeof(System.Windows.Thickness), typeof(KeypadBase),
            new PropertyMetadata(new Thickness(5)));

        /// <summary>
        /// Glare brush
        /// </summary>
        public static readonly DependencyProperty GlareBrushProperty =
            DependencyProperty.Register("GlareBrush", typeof(System.Windows.Media.Brush), typeof(KeypadBase),
            new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Caption brush
        /// </summary>
        public static readonly DependencyProperty CaptionBrushProperty =
            DependencyProperty.Register("CaptionBrush", typeof(System.Windows.Media.Brush), typeof(KeypadBase),
            new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        /// <summary>
        /// Button font size
        /// </summary>
        public static readonly DependencyProperty ButtonFontSizeProperty =
            DependencyProperty.Register("ButtonFontSize", typeof(double), typeof(KeypadBase),
            new PropertyMetadata((double)12));
        #endregion

        /// <summary>
        /// Keypad base constructor.
        /// Passes the value of StyleName to the base class.
        /// </summary>
        /// <param name="StyleName"></param>
        public KeypadBase(string StyleName)
            : base(StyleName)
        {
        }

        /// <summary>
        /// Static constructor
        /// </summary>
        static KeypadBase()
        {
            // Overriding the inherited font properties for this type makes bold Arial at size 12
            // the default for every keypad, unless a derived type overrides again or a style or
            // local value takes precedence. The metadata must be FrameworkPropertyMetadata because
            // these properties were registered with it; WPF rejects an override whose metadata
            // type does not derive from the registered one, and accepts only one override per
            // property for a given type.
            FontWeightProperty.OverrideMetadata(typeof(KeypadBase),
                new FrameworkPropertyMetadata(FontWeights.Bold));

            FontFamilyProperty.OverrideMetadata(typeof(KeypadBase),
                new FrameworkPropertyMetadata(new FontFamily("Arial")));

            // The cast to double is required, because a boxed int default would not match the
            // property's double type and WPF would reject the metadata.
            FontSizeProperty.OverrideMetadata(typeof(KeypadBase),
                new FrameworkPropertyMetadata((double)12));
        }

        #region Event handler
        /// <summary>
        /// Keypressed event
        /// </summary>
        private KeyPressedEventHandler m_OnKeyPressed;
        /// <summary>
        /// Explicit accessors serialize adding and removing handlers by locking on the control
        /// instance, so concurrent subscribers cannot overwrite each other's change to the delegate
        /// field.
        /// </summary>
        public event KeyPressedEventHandler OnKeyPressed
        {
            add { lock (this) { m_OnKeyPressed += value; } }
            // Removing a handler that was never added leaves the invocation list unchanged.
            remove { lock (this) { m_OnKeyPressed -= value; } }
        }

        // Delegate
        public delegate void KeyPressedEventHandler(object sender, Object newValue);

        /// <summary>
        /// Fire the keypressed event
        /// </summary>
        /// <param name="value"></param>
        public void FireOnKeyPressed(Object value)
        {
            // With no subscribers the field is null and nothing happens. Otherwise each handler
            // runs in subscription order, with this keypad as sender and the value passed through
            // unchanged, for example the string Up from ArrowKeypad.
            if (m_OnKeyPressed != null)
                m_OnKeyPressed(this, value);
        }
        #endregion

        #region Overridden Functions
        /// <summary>
        /// Called when a dependency property changed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Base processing runs first, including for a change that the code below then undoes.
            base.OnPropertyChanged(e);

            // Restoring the old value from inside this handler raises a second change whose new
            // value is that old, non-Stretch value, so the nested call falls through. Example: Top
            // changed to Stretch is reset to Top, producing one extra notification from Stretch to
            // Top. The restored value is stored as a local value and from then on outranks style
            // and template setters for this property.
            if (e.Property == ControlBase.VerticalContentAlignmentProperty)
            {
                if ((VerticalAlignment)e.NewValue == VerticalAlignment.Stretch)
                    this.VerticalContentAlignment = (VerticalAlignment)e.OldValue;
            }
            else if (e.Property == HorizontalContentAlignmentProperty)
            {
                // Same rule for horizontal alignment. For ArrowKeypad, whose type default is
                // Center, a first assignment of Stretch is turned back into Center.
                if ((HorizontalAlignment)e.NewValue == HorizontalAlignment.Stretch)
                    this.HorizontalContentAlignment = (HorizontalAlignment)e.OldValue;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get or set the button background.
        /// </summary>
        [Description("Get or set the button background.")]
        [Browsable(true)]
        [Category("Brushes")]
        public System.Windows.Media.Brush ButtonBackground
        {
            // Reads the effective value; the as-cast returns null rather than throwing when no
            // brush is present. The default is a single 45-degree White-to-DimGray gradient shared
            // by all instances of types that do not override it; ArrowKeypad replaces it with a
            // red gradient.
            get { return this.GetValue(ButtonBackgroundProperty) as System.Windows.Media.Brush; }
            // SetValue stores a local value, which outranks styles and defaults. Calling
            // ClearValue, not assigning null, is what returns the property to its default.
            set { this.SetValue(ButtonBackgroundProperty, value); }
        }

        /// <summary>
        /// Get or set the inner border brush.
        /// </summary>
        [Browsable(true)]
        [Category("Brushes")]
        [Description("Get or set the inner border brush.")]
        public Brush InnerBorderBrush
        {
            // The default is a WhiteSmoke-to-Black 45-degree gradient, which ArrowKeypad overrides
            // for its own type.
            get { return this.GetValue(InnerBorderBrushProperty) as System.Windows.Media.Brush; }
            set { this.SetValue(InnerBorderBrushProperty, value); }
        }

        /// <summary>
        /// Get or set the inner border thickness.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the inner border thickness.")]
        [Category("Appearance")]
        public System.Windows.Thickness InnerBorderThickness
        {
            // Thickness is a struct, so the unboxing cast never meets null; the registered default
            // is 1 on every side.
            get { return (System.Windows.Thickness)this.GetValue(InnerBorderThicknessProperty); }
            set { this.SetValue(InnerBorderThicknessProperty, value); }
        }

        /// <summary>
        /// Get or set the button thickness.
        /// </summary>
        [Description("Get or set the button thickness.")]
        [Browsable(true)]
        [Category("Appearance")]
        public System.Windows.Thickness ButtonBorderThickness
        {
            // Defaults to 1 on every side.
            get { return (System.Windows.Thickness)this.GetValue(ButtonBorderThicknessProperty); }
            set { this.SetValue(ButtonBorderThicknessProperty, value); }
        }

        /// <summary>
        /// Get or set the button inner border thickness.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the button inner border thickness.")]
        [Category("Appearance")]
        public System.Windows.Thickness ButtonInnerBorderThickness
        {
            // Defaults to 1 on every side.
            get { return (System.Windows.Thickness)this.GetValue(ButtonInnerBorderThicknessProperty); }
            set { this.SetValue(ButtonInnerBorderThicknessProperty, value); }
        }

        /// <summary>
        /// Get or set the minor button background.
        /// </summary>
        [Description("Get or set the minor button background.")]
        [Browsable(true)]
        [Category("Brushes")]
        public Brush MinorButtonBackground
        {
            // Light blue by default for this type; ArrowKeypad substitutes a Gainsboro-to-DimGray
            // gradient.
            get { return this.GetValue(MinorButtonBackgroundProperty) as System.Windows.Media.Brush; }
            set { this.SetValue(MinorButtonBackgroundProperty, value); }
        }

        /// <summary>
        /// Get or set the button border brush.
        /// </summary>
        [Description("Get or set the button border brush.")]
        [Browsable(true)]
        [Category("Brushes")]
        public Brush ButtonBorderBrush
        {
            // Solid DimGray by default.
            get { return this.GetValue(ButtonBorderBrushProperty) as Brush; }
            set { this.SetValue(ButtonBorderBrushProperty, value); }
        }

        /// <summary>
        /// Get or set the button inner border brush.
        /// </summary>
        [Description("Get or set the button inner border brush.")]
        [Category("Brushes")]
        [Browsable(true)]
        public Brush ButtonInnerBorderBrush
        {
            // Solid Black by default.
            get { return this.GetValue(ButtonInnerBorderBrushProperty) as Brush; }
            set { this.SetValue(ButtonInnerBorderBrushProperty, value); }
        }

        /// <summary>
        /// Get or set the glare brush effect.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the glare brush effect.")]
        public System.Windows.Media.Brush GlareBrush
        {
            // No default value is registered, so this returns null until a brush is assigned, and
            // anything drawing the glare must allow for a null brush.
            get { return this.GetValue(GlareBrushProperty) as Brush; }
            set { this.SetValue(GlareBrushProperty, value); }
        }

        /// <summary>
        /// Get or set the caption brush.
        /// </summary>
        [Category("Text")]
        [Browsable(true)]
        [Description("Get or set the caption brush.")]
        public System.Windows.Media.Brush CaptionBrush
        {
            // Solid Black by default.
            get { return this.GetValue(CaptionBrushProperty) as Brush; }
            set { this.SetValue(CaptionBrushProperty, value); }
        }

        /// <summary>
        /// Get or set the corner radius.
        /// </summary>
        [Description("Get or set the corner radius.")]
        [Category("Appearance")]
        [Browsable(true)]
        public System.Windows.CornerRadius CornerRadius
        {
            // The default radius is 3 on every corner.
            get { return (System.Windows.CornerRadius)this.GetValue(CornerRadiusProperty); }
            set { this.SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// Get or set the inner corner radius.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or set the inner corner radius.")]
        [Browsable(true)]
        public System.Windows.CornerRadius InnerCornerRadius
        {
            // The default radius is 3 on every corner.
            get { return (CornerRadius)this.GetValue(InnerCornerRadiusProperty); }
            set { this.SetValue(InnerCornerRadiusProperty, value); }
        }

        /// <summary>
        /// Get or set the button corner radius.
        /// </summary>
        [Description("Get or set the button corner radius.")]
        [Browsable(true)]
        [Category("Appearance")]
        public System.Windows.CornerRadius ButtonCornerRadius
        {
            // The default radius is 125 on every corner.
            get { return (CornerRadius)this.GetValue(ButtonCornerRadiusProperty); }
            set { this.SetValue(ButtonCornerRadiusProperty, value); }
        }

        /// <summary>
        /// Get or set the button inner corner radius.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the button inner corner radius.")]
        public System.Windows.CornerRadius ButtonInnerCornerRadius
        {
            // A default radius of 0 gives square inner corners.
            get { return (System.Windows.CornerRadius)this.GetValue(ButtonInnerCornerRadiusProperty); }
            set { this.SetValue(ButtonInnerCornerRadiusProperty, value); }
        }

        /// <summary>
        /// Get or set the caption.
        /// </summary>
        [Browsable(true)]
        [Category("Text")]
        [Description("Get or set the caption.")]
        public String Caption
        {
            // The registered default is an empty string, not null, so this returns null only after
            // null is assigned explicitly.
            get { return this.GetValue(CaptionProperty) as string; }
            set { this.SetValue(CaptionProperty, value); }
        }

        /// <summary>
        /// Get or set the padding keypad.
        /// </summary>
        [Description("Get or set the padding keypad.")]
        [Browsable(true)]
        [Category("Appearance")]
        public System.Windows.Thickness PaddingKeypad
        {
            // Defaults to 5 on every side. This is separate from the control's own Padding, which
            // ArrowKeypad sets to -20.
            get { return (System.Windows.Thickness)this.GetValue(PaddingKeypadProperty); }
            set { this.SetValue(PaddingKeypadProperty, value); }
        }

        /// <summary>
        /// Get or set the button font size.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the button font size.")]
        [Category("Text")]
        public double ButtonFontSize
        {
            // GetValue can be read twice here: a null value yields NaN, and otherwise the boxed
            // double is unboxed. The registered default of 12 matches the FontSize override in the
            // static constructor.
            get { return (this.GetValue(ButtonFontSizeProperty) == null ? Double.NaN : (double)this.GetValue(ButtonFontSizeProperty)); }
            // No validation callback is registered, so any double, including NaN, is stored as
            // given.
            set { this.SetValue(ButtonFontSizeProperty, value); }
        }

        #endregion
    }
}
