/*
 * Defines the shared dependency properties of a linear gauge control and routes their changes to
 * overridable hooks that a concrete gauge fills in. Property values live in the WPF property
 * system, and the CLR properties only wrap GetValue and SetValue. When Minimum, Maximum, Value,
 * Ticks, IsDirectionReversed or BorderThickness change, OnPropertyChanged dispatches by property
 * name to UpdateValueFromMinMaxChange, ChangeValue, SetTickLabels, SetIsDirectionReversed or
 * Refresh. Of these hooks, only SetTickLabels has a body here. A render size change runs the range
 * hook and label placement again, so a subclass can recompute against the new size. Named template
 * parts are looked up each time they are needed rather than cached.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.ComponentModel;

namespace ZalveFen.Common.BaseClasses
{
    /// <summary>
    /// Makes Value the default property for designers and property grids that honor
    /// System.ComponentModel.DefaultPropertyAttribute.
    /// </summary>
    [DefaultProperty("Value")]
    public class LinearGaugeBase:ControlBase
    {      
        #region Constructors
        /// <summary>
        /// Forwards the style name to the base class; a concrete gauge passes its own fully
        /// qualified type name, as VerticalLinearGauge does.
        /// </summary>
        public LinearGaugeBase(string StyleName)
            : base(StyleName)
        {
        }
        #endregion

        #region Dependency Property Registration
        /// <summary>
        /// The default brush is a single instance held in the metadata, so every gauge that never
        /// sets FluidBrush shares that same object; the same holds for the other brush defaults
        /// below.
        /// </summary>
        public static readonly DependencyProperty FluidBrushProperty = DependencyProperty.Register("FluidBrush",
                                                                   typeof(Brush), typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(
                                                                       new SolidColorBrush(Colors.Firebrick)));
        /// <summary>
        /// Registered without coercion or validation, so any double is stored, including values
        /// outside Minimum..Maximum; range handling is left to the overridden hooks.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value",
                                                                   typeof(double), typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(0.0));
        /// <summary>
        /// Together with MinimumProperty this gives a default range of 0 to 100; no callback here
        /// compares the two bounds, so Maximum can be set below Minimum.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum",
                                                                   typeof(double), typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(100.0));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum",
                                                                   typeof(double), typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(0.0));
        public static readonly DependencyProperty TickBrushProperty = DependencyProperty.Register("TickBrush",
                                                                   typeof(Brush), typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(
                                                                       new SolidColorBrush(Colors.White)));
        public static readonly DependencyProperty InnerBackgroundProperty = DependencyProperty.Register(
                                                                   "InnerBackground", typeof(Brush),
                                                                   typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(
                                                                       new SolidColorBrush(Colors.DimGray)));
        public static readonly DependencyProperty InnerBorderBrushProperty = DependencyProperty.Register(
                                                                   "InnerBorderBrush", typeof(Brush),
                                                                   typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(
                                                                       new SolidColorBrush(Colors.Black)));
        public static readonly DependencyProperty CaptionBrushProperty = DependencyProperty.Register(
                                                                   "CaptionBrush", typeof(Brush),
                                                                   typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(Brushes.Black));
        public static readonly DependencyProperty InnerBorderThicknessProperty = DependencyProperty.Register(
                                                                   "InnerBorderThickness", typeof(Thickness),
                                                                   typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(new Thickness(2.0)));
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
                                                                   "CornerRadius", typeof(CornerRadius),
                                                                   typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(new CornerRadius(20.0)));
        public static readonly DependencyProperty InnerCornerRadiusProperty = DependencyProperty.Register(
                                                                   "InnerCornerRadius", typeof(CornerRadius),
                                                                   typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(new CornerRadius(20.0)));
        public static readonly DependencyProperty TickFrequencyProperty = DependencyProperty.Register(
                                                                   "TickFrequency", typeof(double),
                                                                   typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(1.0));
        public static readonly DependencyProperty TickPlacementProperty = DependencyProperty.Register(
                                                                   "TickPlacement", typeof(TickPlacement),
                                                                   typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(TickPlacement.Both));
        public static readonly DependencyProperty FluidCornerRadiusProperty = DependencyProperty.Register(
                                                                   "FluidCornerRadius", typeof(CornerRadius),
                                                                   typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(new CornerRadius(0.0)));
        public static readonly DependencyProperty FluidBorderBrushProperty = DependencyProperty.Register(
                                                                   "FluidBorderBrush", typeof(Brush),
                                                                   typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(
                                                                       new SolidColorBrush(Colors.Black)));
        /// <summary>
        /// Has no default brush at this level; VerticalLinearGauge overrides this metadata with a
        /// radial gradient, so the effective default depends on the concrete type.
        /// </summary>
        public static readonly DependencyProperty FluidOpacityBrushProperty = DependencyProperty.Register(
                                                                   "FluidOpacityBrush", typeof(Brush),
                                                                   typeof(LinearGaugeBase),
                                                                   new PropertyMetadata((PropertyChangedCallback)null));
        /// <summary>
        /// Defaults to an empty string, which splits into a single element and is therefore ignored
        /// by SetTickLabels, leaving whatever the template's labels already show.
        /// </summary>
        public static readonly DependencyProperty TicksProperty = DependencyProperty.Register("Ticks",
                                                                   typeof(string), typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ReservedSpaceProperty = DependencyProperty.Register(
                                                                   "ReservedSpace", typeof(double),
                                                                   typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(0.0));
        /// <summary>
        /// SelectionStart and SelectionEnd both default to -1 while IsSelectionRangeEnabled
        /// defaults to false.
        /// </summary>
        public static readonly DependencyProperty SelectionStartProperty = DependencyProperty.Register(
                                                                   "SelectionStart", typeof(double),
                                                                   typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(-1.0));
        public static readonly DependencyProperty SelectionEndProperty = DependencyProperty.Register(
                                                                   "SelectionEnd", typeof(double), typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(-1.0));
        public static readonly DependencyProperty IsSelectionRangeEnabledProperty = DependencyProperty.Register(
                                                                   "IsSelectionRangeEnabled", typeof(bool),
                                                                   typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(false));
        public static readonly DependencyProperty IsDirectionReversedProperty = DependencyProperty.Register(
                                                                   "IsDirectionReversed", typeof(bool),
                                                                   typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(false));
        public static readonly DependencyProperty IsNumbersVisibleProperty = DependencyProperty.Register(
                                                                   "IsNumbersVisible", typeof(bool),
                                                                   typeof(LinearGaugeBase),
                                                                   new PropertyMetadata(true));
        /// <summary>
        /// Like FluidOpacityBrush, GlareBrush has no base default; VerticalLinearGauge supplies one
        /// through a metadata override.
        /// </summary>
        public static readonly DependencyProperty GlareBrushProperty = DependencyProperty.Register("GlareBrush",
                                                                   typeof(Brush), typeof(LinearGaugeBase),
                                                                   new PropertyMetadata((PropertyChangedCallback)null));
        public static readonly DependencyProperty GlareOpacityMaskProperty = DependencyProperty.Register("GlareOpacityMask",
                                                                   typeof(Brush), typeof(LinearGaugeBase),
                                                                   new PropertyMetadata((PropertyChangedCallback)null));

        
        #endregion

        #region Dependency Property Wrappers

        /// <summary>
        /// Category, Description and Browsable only feed design-time property grids and have no
        /// effect at run time.
        /// </summary>
        [Category("Brushes")]
        [Description("Get or set the tank's pointer brush color.")]
        [Browsable(true)]
        public Brush FluidBrush
        {
            get { return GetValue(FluidBrushProperty) as Brush; }
            set { SetValue(FluidBrushProperty, value); }
        }
        
        [Browsable(true)]
        [Description("Get or set the linear gauge's tick brush.")]
        [Category("Ticks")]
        public Brush TickBrush
        {
            get { return GetValue(TickBrushProperty) as Brush; }
            set { SetValue(TickBrushProperty, value); }
        }
        
        [Category("Text")]
        [Description("Get or set the color of text in the gauge.")]
        [Browsable(true)]
        public Brush CaptionBrush
        {
            get { return GetValue(CaptionBrushProperty) as Brush; }
            set { SetValue(CaptionBrushProperty, value); }
        }
        
        [Category("Value")]
        [Browsable(true)]
        [Description("Get or set the gauge's current value.")]
        public double Value
        {
            get { 
                
                // The null check returns NaN instead of letting a null unbox fail; once the check
                // passes, the value is fetched a second time for the cast. Maximum, Minimum,
                // TickFrequency, ReservedSpace, SelectionStart and SelectionEnd follow the same
                // pattern.
                object val = GetValue(ValueProperty);
                if(val == null) return double.NaN;
                return (double) GetValue(ValueProperty);
                }
            set { SetValue(ValueProperty, value);}
        }
        
        [Browsable(true)]
        [Category("Value")]
        [Description("Get or set the gauge's maximum value.")]
        public double Maximum
        {
            get {
                
                object val = GetValue(MaximumProperty);
                if(val == null) return double.NaN;

                return (double) GetValue(MaximumProperty);
                
                }
            set { SetValue(MaximumProperty, value); }
        }
        
        [Browsable(true)]
        [Description("Get or set the gauge's minimum value.")]
        [Category("Value")]
        public double Minimum
        {
            get {
                
                object val = GetValue(MinimumProperty);
                if(val == null) return double.NaN;
                return (double) GetValue(MinimumProperty);
                
                }
            set { SetValue(MinimumProperty, value); }
        }
        
        [Description("Get or set the inner border thickness.")]
        [Browsable(true)]
        [Category("Appearance")]
        public Thickness InnerBorderThickness
        {
            // Struct-typed properties such as Thickness and CornerRadius are unboxed directly with
            // no null check, relying on their registered defaults being non-null.
            get { return (Thickness) GetValue(InnerBorderThicknessProperty); }
            set { SetValue(InnerBorderThicknessProperty, value); }
        }
        
        [Description("Get or set the main corner radius.")]
        [Browsable(true)]
        [Category("Appearance")]
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius) GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
        [Description("Get or set the inner corner radius.")]
        [Browsable(true)]
        [Category("Appearance")]
        public CornerRadius InnerCornerRadius
        {
            get { return (CornerRadius) GetValue(InnerCornerRadiusProperty); }
            set { SetValue(InnerCornerRadiusProperty, value); }
        }
        
        [Browsable(true)]
        [Description("Get or set the inner background color.")]
        [Category("Brushes")]
        public Brush InnerBackground
        {
            get { return GetValue(InnerBackgroundProperty) as Brush; }
            set { SetValue(InnerBackgroundProperty, value); }
        }
        
        [Description("Get or set the inner border color.")]
        [Browsable(true)]
        [Category("Brushes")]
        public Brush InnerBorderBrush
        {
            get { return GetValue(InnerBorderBrushProperty) as Brush; }
            set { SetValue(InnerBorderBrushProperty, value); }
        }
        
        [Browsable(true)]
        [Description("Get or set the number of ticks given for maximum value.")]
        [Category("Appearance")]
        public double TickFrequency
        {
            get {
                
                object val = GetValue(TickFrequencyProperty);
                if(val == null) return double.NaN;
                return (double) GetValue(TickFrequencyProperty);
                }
            set { SetValue(TickFrequencyProperty, value); }
        }
        
        [Browsable(true)]
        [Description("Get or set the number of ticks given for maximum value.")]
        [Category("Appearance")]
        public TickPlacement TickPlacement
        {
            get { return (TickPlacement) GetValue(TickPlacementProperty); }
            set { SetValue(TickPlacementProperty, value); }
        }
        
        [Description("Get or set the corner radius of the fluid region.")]
        [Browsable(true)]
        [Category("Appearance")]
        public CornerRadius FluidCornerRadius
        {
            get { return (CornerRadius) GetValue(FluidCornerRadiusProperty); }
            set { SetValue(FluidCornerRadiusProperty, value); }
        }
        
        [Category("Brushes")]
        [Description("Get or set the brush that paints the border of the fluid region.")]
        [Browsable(true)]
        public Brush FluidBorderBrush
        {
            get { return GetValue(FluidBorderBrushProperty) as Brush; }
            set { SetValue(FluidBorderBrushProperty, value); }
        }
        
        [Description("Get or set the brush that uses an opacity to create a gradient over the fluid region.")]
        [Browsable(true)]
        [Category("Brushes")]
        public Brush FluidOpacityBrush
        {
            get { return GetValue(FluidOpacityBrushProperty) as Brush; }
            set { SetValue(FluidOpacityBrushProperty, value); }
        }
        
        [Browsable(true)]
        [Description("Get or set the tick frequency that can be entered manually.")]
        [Category("Ticks")]
        public string Ticks
        {
            // A null assigned here is passed on as null to SetTickLabels through
            // OnPropertyChanged, where the Split call throws and the exception is swallowed.
            get { return (string)GetValue(TicksProperty); }
            set { SetValue(TicksProperty, value); }
        }
       

        [Browsable(true)]
        [Category("Ticks")]
        [Description("Get or set the reserved space for the tickbar.")]
        public double ReservedSpace
        {
            get { 
                
                object val = GetValue(ReservedSpaceProperty);
                if(val == null) return double.NaN;
                return (double) GetValue(ReservedSpaceProperty);
                }
            set { SetValue(ReservedSpaceProperty, value); }
        }
        
        [Description("Get or set the start point of a section.")]
        [Browsable(true)]
        [Category("Ticks")]
        public double SelectionStart
        {
            get {
                
                object val = GetValue(SelectionStartProperty);
                if(val == null) return double.NaN;
                return (double) GetValue(SelectionStartProperty);
                }
            set { SetValue(SelectionStartProperty, value); }
        }
        
        [Description("Get or set the end point of a selection.")]
        [Category("Ticks")]
        [Browsable(true)]
        public double SelectionEnd
        {
            get {
                
                object val = GetValue(SelectionEndProperty);
                if(val == null) return double.NaN;
                
                return (double) GetValue(SelectionEndProperty);
                }
            set { SetValue(SelectionEndProperty, value); }
        }
        
        [Description("Get or set the selectionStart and selectionEnd.")]
        [Browsable(true)]
        [Category("Ticks")]
        public bool IsSelectionRangeEnabled
        {
            get { return (bool)GetValue(IsSelectionRangeEnabledProperty); }
            set { SetValue(IsSelectionRangeEnabledProperty, value); }
        }
        
        [Browsable(true)]
        [Description("Get or set the direction of increasing value is reversed from the default direction.")]
        [Category("Miscellaneous")]
        public bool IsDirectionReversed
        {
            get { return (bool)GetValue(IsDirectionReversedProperty); }
            set { SetValue(IsDirectionReversedProperty, value); }
        }
        
        [Description("Get or set the text to be visible on the tickbar.")]
        [Browsable(true)]
        [Category("Ticks")]
        public bool IsNumbersVisible
        {
            get { return (bool)GetValue(IsNumbersVisibleProperty); }
            set { SetValue(IsNumbersVisibleProperty, value); }
        }
        
        [Browsable(true)]
        [Description("Get or set the glare brush effect.")]
        [Category("Appearance")]
        public Brush GlareBrush
        {
            get { return GetValue(GlareBrushProperty) as Brush; }
            set { SetValue(GlareBrushProperty, value); }
        }
        
        [Description("Get or set the glare brush opacity mask.")]
        [Browsable(true)]
        [Category("Appearance")]
        public Brush GlareOpacityMask
        {
            get { return GetValue(GlareOpacityMaskProperty) as Brush; }
            set { SetValue(GlareOpacityMaskProperty, value); }
        }
        #endregion

        #region static constructor
        /// <summary>
        /// Overrides the Background default to light slate gray for LinearGaugeBase and for
        /// subclasses that do not override it again. Doing this in the static constructor ensures
        /// the override is registered before any instance reads the property.
        /// </summary>
        static LinearGaugeBase()
        {
            BackgroundProperty.OverrideMetadata(typeof(LinearGaugeBase),
                                                new FrameworkPropertyMetadata(
                                                    new SolidColorBrush(Colors.LightSlateGray)));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs after every render size change so the range hook and tick labels are reapplied for
        /// the new size; Ticks is passed as stored, so an empty string leaves the labels untouched.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            UpdateValueFromMinMaxChange(Minimum, Maximum, Value);
            SetTickLabels(Ticks);
           
        }
        
        /// <summary>
        /// Hook called with the incoming value whenever Value changes; empty here.
        /// </summary>
        protected virtual void ChangeValue(double newValue)
        {
        }

        /// <summary>
        /// Hook that receives the flow direction opposite to the control's current one; empty here.
        /// </summary>
        protected virtual void SetIsDirectionReversed(FlowDirection flowDir)
        {
        }
        
        /// <summary>
        /// Runs for every dependency property change after the base class has handled it, and
        /// dispatches by property name string, so a hook runs only when the registered name matches
        /// one of these case labels. Any exception thrown by a hook, such as one caused by a
        /// template that has not been applied yet, is caught by the empty catch and ignored.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            try
            {
                switch (e.Property.Name)
                {
                    // The changed bound comes from e.NewValue and the other from the current
                    // property; the property already holds the new value when this method runs, so
                    // both sources agree.
                    case "Maximum":
                        UpdateValueFromMinMaxChange(Minimum, (double)e.NewValue, Value);
                        break;
                    case "Minimum":
                        UpdateValueFromMinMaxChange((double)e.NewValue, Maximum, Value);
                        break;
                    case "Value":
                        ChangeValue((double)e.NewValue);
                        break;
                    // The "as string" cast yields null for a null value, and Split then throws
                    // inside the try.
                    case "Ticks":
                        SetTickLabels(e.NewValue as string);
                        break;
                    case "IsDirectionReversed":
                        // The direction passed on is the opposite of the current FlowDirection,
                        // for example LeftToRight gives RightToLeft. The new bool value of
                        // IsDirectionReversed is not read, and FlowDirection itself is not changed
                        // here.
                        FlowDirection flowDir = (FlowDirection)GetValue(FlowDirectionProperty);
                        if (flowDir == FlowDirection.LeftToRight)
                            flowDir = FlowDirection.RightToLeft;
                        else
                            flowDir = FlowDirection.LeftToRight;
                        SetIsDirectionReversed(flowDir);
                        break;
                   
                    // A BorderThickness change calls Refresh so a subclass can recompute sizes
                    // that depend on the border.
                    case "BorderThickness" :
                         Refresh();
                        break ;
                    case "BorderThickness1" :
                        Refresh();
                        break ;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills exactly ten template labels, lbl1 to lbl10, in order, from a semicolon-separated
        /// string. For example, "0;10;20;30;40;50;60;70;80;90" splits into ten parts, so lbl1 shows
        /// "0" and lbl10 shows "90". A string with nine or eleven parts, or the empty default,
        /// changes nothing.
        /// </summary>
        protected virtual void SetTickLabels(string tickValue)
        {
            string[] separators = { ";" };

            // StringSplitOptions.None keeps empty entries, so nine bare semicolons still yield ten
            // (empty) labels and are accepted. A trailing semicolon after ten values adds an
            // eleventh part, and the whole string is rejected.
            string[] labels = tickValue.Split(separators, StringSplitOptions.None);
            if (labels.Length != 10) return;

            // Labels are found by name within the applied template, with this control as the
            // templated parent.
            Label lbl1 = Template.FindName("lbl1", this) as Label;
            Label lbl2 = Template.FindName("lbl2", this) as Label;
            Label lbl3 = Template.FindName("lbl3", this) as Label;
            Label lbl4 = Template.FindName("lbl4", this) as Label;
            Label lbl5 = Template.FindName("lbl5", this) as Label;
            Label lbl6 = Template.FindName("lbl6", this) as Label;
            Label lbl7 = Template.FindName("lbl7", this) as Label;
            Label lbl8 = Template.FindName("lbl8", this) as Label;
            Label lbl9 = Template.FindName("lbl9", this) as Label;
            Label lbl10 = Template.FindName("lbl10", this) as Label;

            // Updates are all-or-nothing: if any one of the ten names is missing or isn't a Label,
            // no label is changed.
            if (lbl1 == null || lbl2 == null || lbl3 == null || lbl4 == null || lbl5 == null || lbl6 == null || lbl7 == null || lbl8 == null || lbl9 == null || lbl10 == null)
                return;

            lbl1.Content = labels[0];
            lbl2.Content = labels[1];
            lbl3.Content = labels[2];
            lbl4.Content = labels[3];
            lbl5.Content = labels[4];
            lbl6.Content = labels[5];
            lbl7.Content = labels[6];
            lbl8.Content = labels[7];
            lbl9.Content = labels[8];
            lbl10.Content = labels[9];
        }

        /// <summary>
        /// Hook run on Minimum or Maximum changes, on resize, and from subclass refreshes to redraw
        /// the value against the current range; empty here.
        /// </summary>
        protected virtual void UpdateValueFromMinMaxChange(double newMinimun, double newMaximum, double newValue)
        {
        }
        
        /// <summary>
        /// Hook run when BorderThickness changes; empty here.
        /// </summary>
        protected virtual void Refresh() { }
        #endregion
    }
}
