/*
 * A headered content control whose look comes from a XAML resource dictionary embedded in its
 * assembly. The constructor loads that dictionary through LoadControlTemplate, which takes the
 * template and the style stored under fixed keys, and then hooks Loaded so a licence check runs
 * once the control enters the tree. The many dependency properties only store brushes, corner
 * radii, thicknesses and header font settings for the loaded template to use. The static
 * constructor sets this type's defaults for the inherited background, border and content alignment
 * properties. The template is kept out of XAML serialization because every construction reloads
 * it.
 */
namespace ZalveFen.MiscControls
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using System.IO;

    using  ZalveFen.Common.Managers;
    
    using  ZalveFen.Common;

    /// <summary>
    /// Plate control derives from HeaderedContentControl.
    /// </summary>
    ///
    public class PlateControl : System.Windows.Controls.HeaderedContentControl
    {
        #region Dependency Properties

        /// <summary>
        /// The cast to PropertyChangedCallback selects the callback overload, so the property has
        /// no change handler and a default of null; GlareBrush and GlareOpacityMask return null
        /// until they are set.
        /// </summary>
        public static readonly DependencyProperty GlareBrushProperty = DependencyProperty.Register("GlareBrush", typeof(Brush), typeof(PlateControl),new PropertyMetadata((PropertyChangedCallback)null));
        public static readonly DependencyProperty GlareOpacityMaskProperty = DependencyProperty.Register("GlareOpacityMask", typeof(Brush), typeof(PlateControl), new PropertyMetadata((PropertyChangedCallback)null));
        /// <summary>
        /// This default brush is one object shared by every PlateControl that keeps the default,
        /// with a gradient running black to white at 45 degrees.
        /// </summary>
        public static readonly DependencyProperty InnerBorderBrushProperty = DependencyProperty.Register("InnerBorderBrush", typeof(Brush), typeof(PlateControl), new PropertyMetadata(new LinearGradientBrush(Colors.Black, Colors.White, 45)));
        /// <summary>
        /// The outer and inner radii both default to 20 units on every corner.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(PlateControl), new PropertyMetadata(new CornerRadius(20)));
        public static readonly DependencyProperty InnerCornerRadiusProperty = DependencyProperty.Register("InnerCornerRadius", typeof(CornerRadius), typeof(PlateControl), new PropertyMetadata(new CornerRadius(20)));
        /// <summary>
        /// Five units on each side separate the inner border by default.
        /// </summary>
        public static readonly DependencyProperty InnerBorderThicknessProperty = DependencyProperty.Register("InnerBorderThickness", typeof(Thickness), typeof(PlateControl), new PropertyMetadata(new Thickness(5)));
        /// <summary>
        /// The Header properties are separate from the control's own font and alignment properties,
        /// so their defaults here do not follow FontSize, Foreground and the like.
        /// </summary>
        public static readonly DependencyProperty HeaderHorizontalContentAlignmentProperty = DependencyProperty.Register("HeaderHorizontalContentAlignment", typeof(HorizontalAlignment), typeof(PlateControl), new PropertyMetadata(HorizontalAlignment.Center));
        public static readonly DependencyProperty HeaderVerticalContentAlignmentProperty = DependencyProperty.Register("HeaderVerticalContentAlignment", typeof(VerticalAlignment),typeof(PlateControl), new PropertyMetadata(VerticalAlignment.Center));
        public static readonly DependencyProperty HeaderFontFamilyProperty = DependencyProperty.Register("HeaderFontFamily", typeof(FontFamily), typeof(PlateControl), new PropertyMetadata(new FontFamily("Arial")));
        public static readonly DependencyProperty HeaderFontStretchProperty = DependencyProperty.Register("HeaderFontStretch", typeof(FontStretch), typeof(PlateControl), new PropertyMetadata(FontStretches.Normal));
        public static readonly DependencyProperty HeaderFontStyleProperty = DependencyProperty.Register("HeaderFontStyle", typeof(FontStyle), typeof(PlateControl), new PropertyMetadata(FontStyles.Normal));
        public static readonly DependencyProperty HeaderFontWeightProperty = DependencyProperty.Register("HeaderFontWeight", typeof(FontWeight), typeof(PlateControl), new PropertyMetadata(FontWeights.Normal));
        public static readonly DependencyProperty HeaderForegroundProperty = DependencyProperty.Register("HeaderForeground", typeof(Brush), typeof(PlateControl), new PropertyMetadata(Brushes.Black));
        public static readonly DependencyProperty HeaderBackgroundProperty = DependencyProperty.Register("HeaderBackground", typeof(Brush), typeof(PlateControl), new PropertyMetadata(new  LinearGradientBrush(Colors.Black,Colors.White,45)));
        /// <summary>
        /// The default has to be a double literal; a boxed int default for a double property is
        /// rejected when the property is registered.
        /// </summary>
        public static readonly DependencyProperty HeaderFontSizeProperty = DependencyProperty.Register("HeaderFontSize", typeof(double), typeof(PlateControl), new PropertyMetadata(20.0));

        /// <summary>
        /// The content text alignment defaults to centred.
        /// </summary>
        public static readonly DependencyProperty ContentAlignmentProperty = DependencyProperty.Register("ContentAlignment", typeof(TextAlignment), typeof(PlateControl), new PropertyMetadata(TextAlignment.Center));
        #endregion
        
        #region Private Fields 
        
        /// <summary>
        /// Holds the style taken from the resource dictionary, and stays null if loading finds no
        /// stream or fails before this assignment.
        /// </summary>
        private Style _Style = null;
        
        #endregion

        #region Constructors 
        
        /// <summary>
        /// Create an instance of PlateControl.
        /// </summary>
        ///
        public PlateControl()
        {
            // Failures are caught both here and inside LoadControlTemplate, so construction
            // completes and the control keeps its existing Template and Style.
            try
            {
                // The name is passed without an extension, because LoadControlTemplate appends
                // .xaml.
                LoadControlTemplate("ZalveFen.MiscControls.PlateControl");
            }

            catch ( Exception)
            {
            }

            // The licence check waits until Loaded rather than running in the constructor.
            this.Loaded +=new RoutedEventHandler(PlateControl_Loaded);
            
        }
        /// <summary>
        /// Initialize the class.
        /// </summary>
        ///
        static  PlateControl() 
        {
            // One brush is the default for both background and border; with the brush's default
            // start and end points it runs from white at the top-left to black at the
            // bottom-right.
            System.Windows.Media.LinearGradientBrush lgb = new System.Windows.Media.LinearGradientBrush();
            GradientStop gs1 = new GradientStop(Colors.White, 0);
            GradientStop gs2 = new GradientStop(Colors.Black, 1);
            lgb.GradientStops.Add(gs1);
            lgb.GradientStops.Add(gs2);
            Control.BackgroundProperty.OverrideMetadata(typeof(PlateControl), new FrameworkPropertyMetadata(lgb));
            Control.BorderBrushProperty.OverrideMetadata(typeof(PlateControl), new FrameworkPropertyMetadata(lgb));
            // The outer border defaults to 15 units on every side.
            Control.BorderThicknessProperty.OverrideMetadata(typeof(PlateControl), new FrameworkPropertyMetadata(new Thickness(15)));
            // Content stretches in both directions by default, filling the area inside the
            // borders.
            Control.VerticalContentAlignmentProperty.OverrideMetadata(typeof(PlateControl), new FrameworkPropertyMetadata(VerticalAlignment.Stretch));
            Control.HorizontalContentAlignmentProperty.OverrideMetadata(typeof(PlateControl), new FrameworkPropertyMetadata(HorizontalAlignment.Stretch));
           
        }
        #endregion

        /// <summary>
        /// Get or set the inner border brush.
        /// </summary>
        ///
        [Description("Get or set the inner border brush.")]
        [Category("Brushes")]
        [Browsable(true)]
        public Brush InnerBorderBrush
        {
            get { return GetValue(InnerBorderBrushProperty) as Brush; }
            set { SetValue(InnerBorderBrushProperty, value); }
        }

        [Description("Get or set the glare brush effect.")]
        [Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        public System.Windows.Media.Brush GlareBrush
        {
            get { return GetValue(GlareBrushProperty) as System.Windows.Media.Brush; }
            set { SetValue(GlareBrushProperty, value); }
        }

        [Description("Get or set the glare brush opacity mask.")]
        [Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        public System.Windows.Media.Brush GlareOpacityMask
        {
            get { return GetValue(GlareOpacityMaskProperty) as System.Windows.Media.Brush; }
            set { SetValue(GlareOpacityMaskProperty, value); }
        }

        [Description("Get or set corner radius.")]
        [Category("Appearance")]
        [Browsable(true)]
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        [Description("Get or set inner corner radius.")]
        [Category("Appearance")]
        [Browsable(true)]
        public CornerRadius InnerCornerRadius
        {
            get { return (CornerRadius)GetValue(InnerCornerRadiusProperty); }
            set { SetValue(InnerCornerRadiusProperty, value); }
        }

        [Description("Get or set inner border thickness.")]
        [Category("Appearance")]
        [Browsable(true)]
        public Thickness InnerBorderThickness
        {
            get { return (Thickness)GetValue(InnerBorderThicknessProperty); }
            set { SetValue(InnerBorderThicknessProperty, value); }
        }

        [Description("Get or set the header's horizontal content alignment.")]
        [Category("Text")]
        [Browsable(true)]
        public HorizontalAlignment HeaderHorizontalContentAlignment
        {
            get { return (HorizontalAlignment)GetValue(HeaderHorizontalContentAlignmentProperty); }
            set { SetValue(HeaderHorizontalContentAlignmentProperty, value); }
        }
        /// <summary>
        /// Get or set the header's vertical content alignment.
        /// </summary>
        ///
        [Description("Get or set the header's vertical content alignment.")]
        [Category("Text")]
        [Browsable(true)]
        public VerticalAlignment HeaderVerticalContentAlignment
        {
            get { return (VerticalAlignment)GetValue(HeaderVerticalContentAlignmentProperty); }
            set { SetValue(HeaderVerticalContentAlignmentProperty, value); }
        }

        [Description("Get or set the header's font family.")]
        [Category("Text")]
        [Browsable(true)]
        public FontFamily HeaderFontFamily
        {
            get { return (FontFamily)GetValue(HeaderFontFamilyProperty); }
            set { SetValue(HeaderFontFamilyProperty, value); }
        }

        [Description("Get or set the header's font stretch.")]
        [Category("Text")]
        [Browsable(true)]
        public FontStretch HeaderFontStretch
        {
            get { return (FontStretch)GetValue(HeaderFontStretchProperty); }
            set { SetValue(HeaderFontStretchProperty, value); }
        }

        [Description("Get or set the header's font style.")]
        [Category("Text")]
        [Browsable(true)]
        public FontStyle HeaderFontStyle
        {
            get { return (FontStyle)GetValue(HeaderFontStyleProperty); }
            set { SetValue(HeaderFontStyleProperty, value); }
        }

        [Description("Get or set the header's font weight.")]
        [Category("Text")]
        [Browsable(true)]
        public FontWeight HeaderFontWeight
        {
            get { return (FontWeight)GetValue(HeaderFontWeightProperty); }
            set { SetValue(HeaderFontWeightProperty, value); }
        }
        /// <summary>
        /// Get or set the header's foreground.
        /// </summary>
        ///
        [Description("Get or set the header's foreground.")]
        [Category("Text")]
        [Browsable(true)]
        public Brush HeaderForeground
        {
            get { return GetValue(HeaderForegroundProperty) as Brush; }
            set { SetValue(HeaderForegroundProperty, value); }
        }

        [Description("Get or set the header's font size.")]
        [Category("Text")]
        [Browsable(true)]
        public double HeaderFontSize
        {
            get 
            {
                // A null stored value reads as NaN; otherwise the boxed double is unboxed.
                if (GetValue(HeaderFontSizeProperty) == null)
                {
                    return double.NaN;
                }
                else
                {

                    return (double)GetValue(HeaderFontSizeProperty);
                }
            }
            set { SetValue(HeaderFontSizeProperty, value); }
        }

        [Description("Get or set the header's background.")]
        [Category("Brushes")]
        [Browsable(true)]
        public Brush HeaderBackground
        {
            get { return GetValue(HeaderBackgroundProperty) as Brush; }
            set { SetValue(HeaderBackgroundProperty, value); }
        }

        /// <summary>
        /// Get or set the content alignment.
        /// </summary>
        /// 
        [Description("Get or set the content alignment.")]
        [Category("Text")]
        [Browsable(true)]
        public TextAlignment ContentAlignment
        {
            
            // The unboxing cast works because the property is registered as TextAlignment, with
            // Center as its default.
            get { return (TextAlignment) GetValue(ContentAlignmentProperty); }
            set { SetValue(ContentAlignmentProperty, value); }
        }

        /// <summary>
        /// Looks up an embedded resource named StyleName plus .xaml and returns without change if
        /// there is none. The dictionary is expected to map ctlTemplate to a ControlTemplate and
        /// ctlStyle to a Style. A missing key yields null for that value, and a value of the wrong
        /// type throws, which the catch discards, possibly after Template has already been set.
        /// </summary>
        internal void LoadControlTemplate(string StyleName)
        {
            ResourceDictionary resourceDictionary = null;
            Stream stream = null;

            try
            {
                
                // The assembly comes from the runtime type, so a subclass defined in another
                // assembly is looked up in its own assembly, not this one.
                stream = GetType().Module.Assembly.GetManifestResourceStream(StyleName + ".xaml");
 
                if (stream == null)
                {
                    return;
                    
                }

                // XamlReader.Load parses the whole stream into objects; if the root is not a
                // ResourceDictionary, the cast throws and the catch discards it.
                resourceDictionary = (ResourceDictionary)XamlReader.Load(stream);
                stream.Close();

                // Template is set before Style, and both come from the same parsed dictionary.
                Template = (ControlTemplate)resourceDictionary["ctlTemplate"];
                _Style = (Style)resourceDictionary["ctlStyle"];
                // Applying the style brings in its setters, but the Template set directly above is
                // a local value and outranks any Template setter in that style.
                Style = _Style;
            }

            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Template is left out of XAML serialization, since each construction reloads it from the
        /// embedded resource; every other property follows the base rules.
        /// </summary>
        protected override bool ShouldSerializeProperty(DependencyProperty dp)
        {
            if (dp == Control.TemplateProperty)
            {
                return false;
            }
            else
            {
               return base.ShouldSerializeProperty(dp);
            }
        }

        private void PlateControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The check runs once the control has entered the element tree.
            CheckLicense();
        }

        /// <summary>
        /// Returns true straight away once the licence manager's bShowedTrialDialog flag is set,
        /// and otherwise asks IsLicensed about the runtime type, so each subclass is checked under
        /// its own type. The name is fully qualified because System.ComponentModel, which is also
        /// imported, has its own LicenseManager.
        /// </summary>
        private bool CheckLicense()
        {
            if (ZalveFen.Common.Managers.LicenseManager.bShowedTrialDialog)
                return true;
            return ZalveFen.Common.Managers.LicenseManager.IsLicensed(GetType());
        }
    }
}
