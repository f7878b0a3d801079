/*
 * Extends the WPF Slider with brush, thickness, corner-radius and tick-text dependency properties
 * for a control template to bind to. It takes its template and style from a XAML resource embedded
 * in the assembly of the concrete runtime type. A derived class passes a resource base name to the
 * constructor, and LoadControlTemplate applies the "ctlTemplate" and "ctlStyle" entries from that
 * file. The loaded style is kept in _Style so ShouldSerializeProperty can leave it out of written
 * markup. OnApplyTemplate replays the tick notifications, and each Loaded event runs a license
 * check.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Markup;
using System.IO;
using ZalveFen.Common.Managers;
using System.ComponentModel;

namespace ZalveFen.Common.BaseClasses
{
    public class SliderBase : Slider
    {
        #region dependency props

        /// <summary>
        /// Each default brush here is created once, when the type initializes, so every instance
        /// that keeps the default shares the same brush object instead of getting its own.
        /// </summary>
        public static readonly DependencyProperty TrackBackgroundProperty = DependencyProperty.Register("TrackBackground", typeof(Brush), typeof(SliderBase), new PropertyMetadata(new SolidColorBrush(Colors.DimGray)));
        public static readonly DependencyProperty InnerBorderBrushProperty = DependencyProperty.Register("InnerBorderBrush", typeof(Brush), typeof(SliderBase), new PropertyMetadata(new LinearGradientBrush(Colors.White, Colors.Black, 65)));
        public static readonly DependencyProperty ThumbBorderBrushProperty = DependencyProperty.Register("ThumbBorderBrush", typeof(Brush), typeof(SliderBase), new PropertyMetadata(new SolidColorBrush(Colors.Black)));
        public static readonly DependencyProperty ThumbBackgroundProperty = DependencyProperty.Register("ThumbBackground", typeof(Brush), typeof(SliderBase), new PropertyMetadata(new SolidColorBrush(Colors.Black)));
        public static readonly DependencyProperty TrackBorderBrushProperty = DependencyProperty.Register("TrackBorderBrush", typeof(Brush), typeof(SliderBase), new PropertyMetadata(new SolidColorBrush(Colors.Black)));
        public static readonly DependencyProperty InnerBorderThicknessProperty = DependencyProperty.Register("InnerBorderThickness", typeof(Thickness), typeof(SliderBase), new PropertyMetadata(new Thickness(3, 3, 3, 3)));
        public static readonly DependencyProperty TrackBorderThicknessProperty = DependencyProperty.Register("TrackBorderThickness", typeof(Thickness), typeof(SliderBase), new PropertyMetadata(new Thickness(2)));
        /// <summary>
        /// Three separate radii. CornerRadius defaults to 20 on every corner, TrackCornerRadius to
        /// 25 and InnerCornerRadius to 20.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(SliderBase), new PropertyMetadata(new CornerRadius(20)));
        public static readonly DependencyProperty TrackCornerRadiusProperty = DependencyProperty.Register("TrackCornerRadius", typeof(CornerRadius), typeof(SliderBase), new PropertyMetadata(new CornerRadius(25, 25, 25, 25)));
        public static readonly DependencyProperty InnerCornerRadiusProperty = DependencyProperty.Register("InnerCornerRadius", typeof(CornerRadius), typeof(SliderBase), new PropertyMetadata(new CornerRadius(20, 20, 20, 20)));
        public static readonly DependencyProperty IsNumbersVisibleProperty = DependencyProperty.Register("IsNumbersVisible", typeof(bool), typeof(SliderBase), new PropertyMetadata(true));
        public static readonly DependencyProperty TickBrushProperty = DependencyProperty.Register("TickBrush", typeof(Brush), typeof(SliderBase), new PropertyMetadata(new SolidColorBrush(Colors.Black)));
        /// <summary>
        /// Registered without metadata, so both glare brushes default to null, and their getters
        /// return null until a value is set locally or by a style.
        /// </summary>
        public static readonly DependencyProperty GlareBrushProperty = DependencyProperty.Register("GlareBrush", typeof(Brush), typeof(SliderBase));
        public static readonly DependencyProperty GlareOpacityMaskProperty = DependencyProperty.Register("GlareOpacityMask", typeof(Brush), typeof(SliderBase));
        #endregion

        /// <summary>
        /// Holds the style read from the embedded resource. It stays null when no resource is found
        /// or loading fails, and ShouldSerializeProperty compares it by reference.
        /// </summary>
        private Style _Style = null;

        /// <summary>
        /// The template is loaded before the Loaded handler is attached. A failed load is absorbed
        /// here and in LoadControlTemplate, so construction still completes and the handler is
        /// still attached.
        /// </summary>
        public SliderBase(string StyleName)
        {
            try
            {
                LoadControlTemplate(StyleName);
            }
            catch (Exception)
            {
            }
            Loaded += new RoutedEventHandler(SliderBase_Loaded);
        }

        /// <summary>
        /// Runs once, before the first SliderBase exists. It changes inherited defaults for
        /// SliderBase and its subclasses only: border thickness becomes a uniform 10, and the
        /// border brush becomes a gradient from Gainsboro at offset 0 to black at offset 1.
        /// </summary>
        static SliderBase()
        {
            LinearGradientBrush brush = new LinearGradientBrush();
            GradientStop stop = new GradientStop(Colors.Gainsboro, 0);
            GradientStop stop2 = new GradientStop(Colors.Black, 1);
            brush.GradientStops.Add(stop);
            brush.GradientStops.Add(stop2);
            // OverrideMetadata has to run here, before any instance uses these properties, because
            // WPF refuses to change metadata for a type once it is in use.
            BorderThicknessProperty.OverrideMetadata(typeof(SliderBase), new FrameworkPropertyMetadata(new Thickness(10)));
            BorderBrushProperty.OverrideMetadata(typeof(SliderBase), new FrameworkPropertyMetadata(brush));
        }

        void SliderBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (!CheckLicense())
            {
            }
        }

        [Browsable(true)]
        [Category("Brushes")]
        [Description("Get or set the inner border brush.")]
        public Brush InnerBorderBrush
        {
            get { return GetValue(InnerBorderBrushProperty) as Brush; }
            set { SetValue(InnerBorderBrushProperty, value); }
        }

        [Browsable(true)]
        [Category("Brushes")]
        [Description("Get or set the thumb border brush.")]
        public Brush ThumbBorderBrush
        {
            get { return GetValue(ThumbBorderBrushProperty) as Brush; }
            set { SetValue(ThumbBorderBrushProperty, value); }
        }

        [Browsable(true)]
        [Category("Brushes")]
        [Description("Get or set the track border brush.")]
        public Brush TrackBorderBrush
        {
            get { return GetValue(TrackBorderBrushProperty) as Brush; }
            set { SetValue(TrackBorderBrushProperty, value); }
        }

        [Browsable(true)]
        [Category("Brushes")]
        [Description("Get or set the track background.")]
        public Brush TrackBackground
        {
            get { return GetValue(TrackBackgroundProperty) as Brush; }
            set { SetValue(TrackBackgroundProperty, value); }
        }

        [Browsable(true)]
        [Category("Brushes")]
        [Description("Get or set the thumb background.")]
        public Brush ThumbBackground
        {
            get { return GetValue(ThumbBackgroundProperty) as Brush; }
            set { SetValue(ThumbBackgroundProperty, value); }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the inner border thickness.")]
        public Thickness InnerBorderThickness
        {
            get { return (Thickness)GetValue(InnerBorderThicknessProperty); }
            set { SetValue(InnerBorderThicknessProperty, value); }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the track border thickness.")]
        public Thickness TrackBorderThickness
        {
            get { return (Thickness)GetValue(TrackBorderThicknessProperty); }
            set { SetValue(TrackBorderThicknessProperty, value); }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the corner radius.")]
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the track corner radius.")]
        public CornerRadius TrackCornerRadius
        {
            get { return (CornerRadius)GetValue(TrackCornerRadiusProperty); }
            set { SetValue(TrackCornerRadiusProperty, value); }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the inner corner radius.")]
        public CornerRadius InnerCornerRadius
        {
            get { return (CornerRadius)GetValue(InnerCornerRadiusProperty); }
            set { SetValue(InnerCornerRadiusProperty, value); }
        }

        [Browsable(true)]
        [Category("Ticks")]
        [Description("Get or set the visibiliy of the text inside the tickbar.")]
        public bool IsNumbersVisible
        {
            get { return (bool)GetValue(IsNumbersVisibleProperty); }
            set { SetValue(IsNumbersVisibleProperty, value); }
        }

        [Browsable(true)]
        [Category("Ticks")]
        [Description("Get or set the tick brush.")]
        public Brush TickBrush
        {
            get { return GetValue(TickBrushProperty) as Brush; }
            set { SetValue(TickBrushProperty, value); }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the glare brush.")]
        public Brush GlareBrush
        {
            get { return GetValue(GlareBrushProperty) as Brush; }
            set { SetValue(GlareBrushProperty, value); }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the glare opacity mask.")]
        public Brush GlareOpacityMask
        {
            get { return GetValue(GlareOpacityMaskProperty) as Brush; }
            set { SetValue(GlareOpacityMaskProperty, value); }
        }

        /// <summary>
        /// Keeps markup serialization, such as XamlWriter, from writing the template at all. It
        /// also skips the Style when it is the very object LoadControlTemplate assigned. A style
        /// set later is a different object, so it falls through to the base call and is written
        /// normally.
        /// </summary>
        protected override bool ShouldSerializeProperty(DependencyProperty dp)
        {
            if (dp == Control.TemplateProperty)
            {
                return false;
            }
            if (dp == FrameworkElement.StyleProperty)
            {
                Style local = this.GetValue(FrameworkElement.StyleProperty) as Style;
                if (_Style == local)
                {
                    return false;
                }
            }
            return base.ShouldSerializeProperty(dp);
        }

        /// <summary>
        /// Reads from the manifest resources of the assembly that defines the runtime type, which
        /// need not be the one defining SliderBase. A subclass in another assembly must therefore
        /// embed its own file.
        /// </summary>
        protected void LoadControlTemplate(string StyleName)
        {
            ResourceDictionary resources = null;
            Stream stream = null;

            try
            {
                // For a StyleName of "A.B.Slider" the resource looked up is "A.B.Slider.xaml".
                // When no resource has that name the stream is null and nothing is changed.
                stream = this.GetType().Module.Assembly.GetManifestResourceStream(StyleName + ".xaml");
                if (stream == null)
                    return;

                // The XAML root must be a ResourceDictionary. Any other root makes this cast
                // throw, and the catch absorbs it before Template or Style is touched.
                resources = (ResourceDictionary)XamlReader.Load(stream);
                stream.Close();

                // The dictionary indexer yields null for a missing key. A file lacking
                // "ctlTemplate" or "ctlStyle" therefore sets that value to null rather than
                // failing.
                Template = (ControlTemplate)resources["ctlTemplate"];
                _Style = (Style)resources["ctlStyle"];
                // Template was already set as a local value, and local values outrank style
                // setters. A Template setter inside ctlStyle would therefore not replace the
                // template assigned above.
                Style = _Style;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Once the template parts exist, this re-raises change notifications for TickPlacement and
        /// Ticks, with null as the old value and the current value as the new one. Any change
        /// handling in Slider or a subclass then runs against the new template. UpdateLayout forces
        /// a synchronous layout pass afterwards.
        /// </summary>
        public override void OnApplyTemplate()
        {

            base.OnApplyTemplate();
            DependencyPropertyChangedEventArgs e = new DependencyPropertyChangedEventArgs(Slider.TickPlacementProperty, null, TickPlacement);
            OnPropertyChanged(e);
            OnPropertyChanged(new DependencyPropertyChangedEventArgs(Slider.TicksProperty, null, Ticks));
            UpdateLayout();
        }

        /// <summary>
        /// Returns true at once when the license manager's bShowedTrialDialog flag is set.
        /// Otherwise it asks IsLicensed about the concrete runtime type, so each subclass is
        /// checked under its own type.
        /// </summary>
        private bool CheckLicense()
        {
            if (ZalveFen.Common.Managers.LicenseManager.bShowedTrialDialog)
                return true;
            return ZalveFen.Common.Managers.LicenseManager.IsLicensed(this.GetType());
        }
    }
}
