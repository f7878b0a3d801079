/*
 * Hosts a single button from the library inside a plated frame with a header, and exposes brushes,
 * corner radii, thicknesses and header text settings as dependency properties for its template.
 * The constructor loads a template and style from a XAML file embedded in the assembly, then hooks
 * the Loaded event so CheckLicense runs whenever the control is loaded into a tree. Setting
 * ControlContent replaces Content with a newly built button of the chosen kind, by way of
 * OnPropertyChanged and loadControl. ControlFamily, ControlFamilyEnum and Controls hold and
 * enumerate pairs of button instances and their type names, which ConstructObjectList gathers by
 * reflection over the button assembly.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.ComponentModel;
using ZalveFen.Common.BaseClasses;
using ZalveFen.Common.Managers;

namespace ZalveFen.Buttons
{
    // It's a container for the buttons, it controls the style of the button it contains.
    public class PlateControl : HeaderedContentControl 
    {
        // Glare Brush
        public static readonly DependencyProperty GlareBrushProperty =
            DependencyProperty.Register("GlareBrush", typeof(Brush), typeof(PlateControl), new PropertyMetadata(null));

        [Category("Appearance"), Description("Get or set GlareBrush.")]
        [Browsable(true)]
        public Brush GlareBrush
        {
            get { return (GetValue(GlareBrushProperty) as Brush); }
            set { SetValue(GlareBrushProperty, value); }
        }

        // Glare Brush opacity mask
        public static readonly DependencyProperty GlareOpacityMaskProperty =
            DependencyProperty.Register("GlareOpacityMask", typeof(Brush), typeof(PlateControl), new PropertyMetadata(null));

        [Category("Appearance"), Description("Get or set GlareBrushOpacityMask.")]
        [Browsable(true)]
        public Brush GlareOpacityMask
        {
            get { return (GetValue(GlareOpacityMaskProperty) as Brush); }
            set { SetValue(GlareOpacityMaskProperty, value); }
        }


        // Inner border Brush
        public static readonly DependencyProperty InnerBorderBrushProperty =
            DependencyProperty.Register("InnerBorderBrush", typeof(Brush), typeof(PlateControl),
            new PropertyMetadata(new LinearGradientBrush(Colors.Black, Colors.White, 45)));

        /// <summary>
        /// The default LinearGradientBrush is created once, when the static fields are initialized,
        /// and is the same object for every PlateControl that does not set its own value; the angle
        /// argument 45 runs the gradient from black to white along a 45 degree line.
        /// </summary>
        [Category("Brushes"), Description("Get or set InnerBorderBrush.")]
        [Browsable(true)]
        public Brush InnerBorderBrush
        {
            get { return (GetValue(InnerBorderBrushProperty) as Brush); }
            set { SetValue(InnerBorderBrushProperty, value); }
        }

        // Corner Radius
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(PlateControl),
            new PropertyMetadata(new CornerRadius(20)));

        /// <summary>
        /// Defaults to 20 on all four corners, and InnerCornerRadius below has the same default, so
        /// the two values match until either is set.
        /// </summary>
        [Category("Appearance"), Description("Get or set CornerRadius.")]
        [Browsable(true)]
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        // Inner Corner Radius
        public static readonly DependencyProperty InnerCornerRadiusProperty =
            DependencyProperty.Register("InnerCornerRadius", typeof(CornerRadius), typeof(PlateControl),
            new PropertyMetadata(new CornerRadius(20)));

        [Category("Appearance"), Description("Get or set InnerCornerRadius.")]
        [Browsable(true)]
        public CornerRadius InnerCornerRadius
        {
            get { return (CornerRadius)GetValue(InnerCornerRadiusProperty); }
            set { SetValue(InnerCornerRadiusProperty, value); }
        }

        // Inner Border Thickness
        public static readonly DependencyProperty InnerBorderThicknessProperty =
            DependencyProperty.Register("InnerBorderThickness", typeof(Thickness), typeof(PlateControl),
            new PropertyMetadata(new Thickness(5)));

        /// <summary>
        /// Defaults to 5 on every side; the static constructor separately makes the outer
        /// BorderThickness default 15.
        /// </summary>
        [Category("Appearance"), Description("Get or set InnerBorderThickness.")]
        [Browsable(true)]
        public Thickness InnerBorderThickness
        {
            get { return (Thickness)GetValue(InnerBorderThicknessProperty); }
            set { SetValue(InnerBorderThicknessProperty, value); }
        }


        // Setup DependencyProperty For Setting The Horizontal Alignment Of The Content Presenter In The Header
        public static readonly DependencyProperty HeaderHorizontalContentAlignmentProperty =
            DependencyProperty.Register("HeaderHorizontalContentAlignment", typeof(HorizontalAlignment), typeof(PlateControl),
            new PropertyMetadata(HorizontalAlignment.Center));

        /// <summary>
        /// This and HeaderVerticalContentAlignment both default to Center.
        /// </summary>
        [Category("Text"), Description("Get or set HeaderHorizontalContentAlignment.")]
        [Browsable(true)]
        public HorizontalAlignment HeaderHorizontalContentAlignment
        {
            get { return (HorizontalAlignment)GetValue(HeaderHorizontalContentAlignmentProperty); }
            set { SetValue(HeaderHorizontalContentAlignmentProperty, value); }
        }

        // Setup DependencyProperty For Vertical Alignment Of The Content Presenter In The Header
        public static readonly DependencyProperty HeaderVerticalContentAlignmentProperty =
            DependencyProperty.Register("HeaderVerticalContentAlignment", typeof(VerticalAlignment), typeof(PlateControl),
            new PropertyMetadata(VerticalAlignment.Center));

        [Category("Text"), Description("Get or set HeaderVerticalContentAlignment.")]
        [Browsable(true)]
        public VerticalAlignment HeaderVerticalContentAlignment
        {
            get { return (VerticalAlignment)GetValue(HeaderVerticalContentAlignmentProperty); }
            set { SetValue(HeaderVerticalContentAlignmentProperty, value); }
        }

        // Setup DependencyProperty For The Font Family Of The Header
        public static readonly DependencyProperty HeaderFontFamilyProperty =
            DependencyProperty.Register("HeaderFontFamily", typeof(FontFamily), typeof(PlateControl),
            new PropertyMetadata(new FontFamily("Arial")));

        /// <summary>
        /// Every PlateControl shares the single Arial FontFamily default created with the static
        /// fields.
        /// </summary>
        [Category("Text"), Description("Get or set HeaderFontFamily.")]
        [Browsable(true)]
        public FontFamily HeaderFontFamily
        {
            get { return (FontFamily)GetValue(HeaderFontFamilyProperty); }
            set { SetValue(HeaderFontFamilyProperty, value); }
        }

        // Setup DependencyProperty For The Font Stretch Of The Header
        public static readonly DependencyProperty HeaderFontStretchProperty =
            DependencyProperty.Register("HeaderFontStretch", typeof(FontStretch), typeof(PlateControl),
            new PropertyMetadata(FontStretches.Normal));

        [Category("Text"), Description("Get or set HeaderFontStretch.")]
        [Browsable(true)]
        public FontStretch HeaderFontStretch
        {
            get { return (FontStretch)GetValue(HeaderFontStretchProperty); }
            set { SetValue(HeaderFontStretchProperty, value); }
        }

        // Setup DependencyProperty For The Font Style Of The Header
        public static readonly DependencyProperty HeaderFontStyleProperty =
            DependencyProperty.Register("HeaderFontStyle", typeof(FontStyle), typeof(PlateControl),
            new PropertyMetadata(FontStyles.Normal));

        [Category("Text"), Description("Get or set HeaderFontStyle.")]
        [Browsable(true)]     
        public FontStyle HeaderFontStyle
        {
            get { return (FontStyle)GetValue(HeaderFontStyleProperty); }
            set { SetValue(HeaderFontStyleProperty, value); }
        }

        // Setup DependencyProperty For The Font Weight Of The Header
        public static readonly DependencyProperty HeaderFontWeightProperty =
            DependencyProperty.Register("HeaderFontWeight", typeof(FontWeight), typeof(PlateControl),
            new PropertyMetadata(FontWeights.Normal));

        [Category("Text"), Description("Get or set HeaderFontWeight.")]
        [Browsable(true)]
        public FontWeight HeaderFontWeight
        {
            get { return (FontWeight)GetValue(HeaderFontWeightProperty); }
            set { SetValue(HeaderFontWeightProperty, value); }
        }

        // Setup DependencyProperty For The Header's Foreground
        public static readonly DependencyProperty HeaderForegroundProperty =
            DependencyProperty.Register("HeaderForeground", typeof(Brush), typeof(PlateControl),
            new PropertyMetadata(Brushes.Black));

        /// <summary>
        /// Brushes.Black is the shared system brush, so header text defaults to black.
        /// </summary>
        [Category("Text"), Description("Get or set HeaderForeground.")]
        [Browsable(true)]
        public Brush HeaderForeground
        {
            get { return (GetValue(HeaderForegroundProperty) as Brush); }
            set { SetValue(HeaderForegroundProperty, value); }
        }

        // Setup DependencyProperty For The Header's Background
        public static readonly DependencyProperty HeaderBackgroundProperty =
            DependencyProperty.Register("HeaderBackground", typeof(Brush), typeof(PlateControl),
            new PropertyMetadata(new LinearGradientBrush(Colors.Black, Colors.White, 45)));

        /// <summary>
        /// Same black-to-white 45 degree gradient default as InnerBorderBrush, but a separate brush
        /// instance.
        /// </summary>
        [Category("Brushes"), Description("Get or set HeaderBackground.")]
        [Browsable(true)]
        public Brush HeaderBackground
        {
            get { return (GetValue(HeaderBackgroundProperty) as Brush); }
            set { SetValue(HeaderBackgroundProperty, value); }
        }

        // Setup DependencyProperty For Font Size For The Header
        public static readonly DependencyProperty HeaderFontSizeProperty =
            DependencyProperty.Register("HeaderFontSize", typeof(Double), typeof(PlateControl),
            new PropertyMetadata((double)12));

        /// <summary>
        /// The type is registered as Double, so the default is written as (double)12; an int 12
        /// would not match the registered type and registration would throw.
        /// </summary>
        [Category("Text"), Description("Get or set HeaderFontSize.")]
        [Browsable(true)]
        public double HeaderFontSize
        {
            get { return (double)GetValue(HeaderFontSizeProperty); }
            set { SetValue(HeaderFontSizeProperty, value); }
        }



        // Setup DependencyProperty For Setting The Alignment Of The Text Of The Content of the Control
        public static readonly DependencyProperty ContentAlignmentProperty =
            DependencyProperty.Register("ContentAlignment", typeof(TextAlignment), typeof(PlateControl),
            new PropertyMetadata(TextAlignment.Center));

        [Category("Appearance"), Description("Get or set ContentAlignment.")]
        [Browsable(true)]
        public TextAlignment ContentAlignment
        {
            get { return (TextAlignment)GetValue(ContentAlignmentProperty); }
            set { SetValue(ContentAlignmentProperty, value); }
        }

        // Setup DependencyProperty For Setting The Content of the Control
        public static readonly DependencyProperty ControlContentProperty =
            DependencyProperty.Register("ControlContent", typeof(ButtonType), typeof(PlateControl),
            new PropertyMetadata(ButtonType.Null));

        /// <summary>
        /// Changing this value is what rebuilds Content, because OnPropertyChanged hands the new
        /// ButtonType to loadControl. The default ButtonType.Null raises no change on its own, so a
        /// new PlateControl keeps whatever Content it is given until ControlContent is set to a
        /// different value.
        /// </summary>
        [Category("Appearance"), Description("Get or set ContentAlignment.")]
        [Browsable(true)]
        public ButtonType ControlContent
        {
            get { return (ButtonType)GetValue(ControlContentProperty); }
            set { SetValue(ControlContentProperty, value); }
        }

        /// <summary>
        /// Holds the Style read from the resource dictionary under the key ctlStyle; stays null if
        /// loading stops before that step.
        /// </summary>
        private Style _Style = null;

        /// <summary>
        /// Reads the embedded resource named StyleName plus ".xaml", so
        /// "ZalveFen.Buttons.PlateControl" becomes "ZalveFen.Buttons.PlateControl.xaml", parses it
        /// as a ResourceDictionary and applies the entries keyed ctlTemplate and ctlStyle. Because
        /// GetType() gives the runtime type, a subclass defined in another assembly looks for the
        /// resource in that assembly.
        /// </summary>
        internal void LoadControlTemplate(string StyleName)
        {
            ResourceDictionary rdControlStyle = null;

            System.IO.Stream stream = null;
            try
            {
                stream = this.GetType().Module.Assembly.GetManifestResourceStream(StyleName + ".xaml");
                // A missing resource returns quietly, leaving Template and Style as they were.
                if (stream == null)
                    return;


                // The cast throws if the XAML root is not a ResourceDictionary, and that exception
                // ends up in the catch below.
                rdControlStyle = (ResourceDictionary)System.Windows.Markup.XamlReader.Load(stream);
                stream.Close();

                // A key absent from the dictionary reads as null, giving a null Template. Set as a
                // local value, the template takes precedence over any Template setter in the style
                // applied next.
                this.Template = (ControlTemplate)rdControlStyle["ctlTemplate"];
                _Style = (Style)rdControlStyle["ctlStyle"];
                this.Style = _Style;
            }
            catch (Exception)
            {
                // Any exception while parsing or looking up entries ends the load here without
                // being rethrown, so the steps after the failing one are not applied.
                ;
            }
        }

        /// <summary>
        /// Runs once before the type is first used. One white-to-black gradient, with white at
        /// offset 0.0 and black at 1.0, becomes the default of both Background and BorderBrush for
        /// PlateControl and its subclasses, so both properties share that brush object.
        /// </summary>
        static PlateControl()
        {
            LinearGradientBrush bgColor = new LinearGradientBrush();
            GradientStop start = new GradientStop(Colors.White, 0.0);
            GradientStop end = new GradientStop(Colors.Black, 1.0);
            bgColor.GradientStops.Add(start);
            bgColor.GradientStops.Add(end);

            Control.BackgroundProperty.OverrideMetadata(typeof(PlateControl),
                new FrameworkPropertyMetadata(bgColor));
            Control.BorderBrushProperty.OverrideMetadata(typeof(PlateControl),
                new FrameworkPropertyMetadata(bgColor));
            // Thickness(15) sets all four sides to 15, three times the 5 used by default for
            // InnerBorderThickness.
            Control.BorderThicknessProperty.OverrideMetadata(typeof(PlateControl),
                new FrameworkPropertyMetadata(new Thickness(15)));
        }
        

        /// <summary>
        /// Loads the template first so the control has its look from construction onward, then
        /// subscribes to Loaded; the handler stays attached for the life of the control.
        /// </summary>
        public PlateControl()
            : base()
        {
            try
            {
                LoadControlTemplate("ZalveFen.Buttons.PlateControl");
            }
            catch (Exception e)
            {
                // An exception escaping the load is shown in a message box titled with the method
                // that threw it, and construction carries on.
                MessageBox.Show(e.Message, e.TargetSite.ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
            }


            // License, this is the base class of all the controls in the Buttons library so check the license here.
            this.Loaded += new RoutedEventHandler(PlateControl_Loaded);
        }

        /// <summary>
        /// Adds nothing beyond the base call.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
        }

        /// <summary>
        /// WPF calls this for every dependency property change on the control; only a
        /// ControlContent change is acted on, and the boxed new value is cast back to ButtonType
        /// for loadControl.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == ControlContentProperty)
                loadControl((ButtonType)e.NewValue);
        }

        /// <summary>
        /// Clears Content, then for each known ButtonType creates a new button with a margin of 5
        /// on every side and makes it the sole Content. For example, ArrowButtonLeft builds an
        /// ArrowButton and sets its ArrowDirection to Left, while ArrowButtonUp leaves
        /// ArrowDirection at the ArrowButton's own default. A value with no matching case leaves
        /// Content null.
        /// </summary>
        private void loadControl(ButtonType bType)
        {
            // set it to null so we do not have multiple controls if we reset the Content property.
            this.Content = null;

            ArrowButton arrowButton;

            switch (bType)
            {
                case ButtonType.ArrowButtonUp:
                    arrowButton = new ArrowButton();
                    arrowButton.Margin = new Thickness(5);
                    this.Content = arrowButton;
                    break;
                case ButtonType.ArrowButtonDown:
                    arrowButton = new ArrowButton();
                    arrowButton.Margin = new Thickness(5);
                    arrowButton.ArrowDirection = ArrowButton.ArrowOrientation.Down;
                    this.Content = arrowButton;
                    break;
                case ButtonType.ArrowButtonRight:
                    arrowButton = new ArrowButton();
                    arrowButton.Margin = new Thickness(5);
                    arrowButton.ArrowDirection = ArrowButton.ArrowOrientation.Right;
                    this.Content = arrowButton;
                    break;
                case ButtonType.ArrowButtonLeft:
                    arrowButton = new ArrowButton();
                    arrowButton.Margin = new Thickness(5);
                    arrowButton.ArrowDirection = ArrowButton.ArrowOrientation.Left;
                    this.Content = arrowButton;
                    break;
                case ButtonType.FlatToggleSwitch:
                    FlatToggleSwitch fToggleSwitch = new FlatToggleSwitch();
                    fToggleSwitch.Margin = new Thickness(5);
                    this.Content = fToggleSwitch;
                    break;
                case ButtonType.GelButton:
                    GelButton gelButton = new GelButton();
                    gelButton.Margin = new Thickness(5);
                    this.Content = gelButton;
                    break;
                case ButtonType.GelRepeatButton:
                    GelRepeatButton gelRButton = new GelRepeatButton();
                    gelRButton.Margin = new Thickness(5);
                    this.Content = gelRButton;
                    break;
                case ButtonType.GelToggleButton:
                    GelToggleButton gelTButton = new GelToggleButton();
                    gelTButton.Margin = new Thickness(5);
                    this.Content = gelTButton;
                    break;
                case ButtonType.GenericButton:
                    GenericButton gButton = new GenericButton();
                    gButton.Margin = new Thickness(5);
                    this.Content = gButton;
                    break;
                case ButtonType.GenericRepeatButton:
                    GenericRepeatButton gRepeatButton = new GenericRepeatButton();
                    gRepeatButton.Margin = new Thickness(5);
                    this.Content = gRepeatButton;
                    break;
                case ButtonType.GenericToggleButton:
                    GenericToggleButton gToggleButton = new GenericToggleButton();
                    gToggleButton.Margin = new Thickness(5);
                    this.Content = gToggleButton;
                    break;
                case ButtonType.IndustrialPushButton:
                    IndustrialPushButton ipushButton = new IndustrialPushButton();
                    ipushButton.Margin = new Thickness(5);
                    this.Content = ipushButton;
                    break;
                case ButtonType.IndustrialRepeatButton:
                    IndustrialRepeatButton iRepeatButton = new IndustrialRepeatButton();
                    iRepeatButton.Margin = new Thickness(5);
                    this.Content = iRepeatButton;
                    break;
                case ButtonType.IndustrialToggleButton:
                    IndustrialToggleButton indToggleButton = new IndustrialToggleButton();
                    indToggleButton.Margin = new Thickness(5);
                    this.Content = indToggleButton;
                    break;
                case ButtonType.PowerToggleButton:
                    PowerToggleButton powerToggleButton = new PowerToggleButton();
                    powerToggleButton.Margin = new Thickness(5);
                    this.Content = powerToggleButton;
                    break;
                case ButtonType.ToggleSwitch:
                    ToggleSwitch toggleSwitch = new ToggleSwitch();
                    toggleSwitch.Margin = new Thickness(5);
                    this.Content = toggleSwitch;
                    break;
                // Content is already null from the first step; this case only makes the choice
                // explicit.
                case ButtonType.Null:
                    this.Content = null;
                    break;
            }
        }

        /// <summary>
        /// WPF raises Loaded again each time the control is re-added to a loaded tree, so the check
        /// can run more than once per instance.
        /// </summary>
        void PlateControl_Loaded(object sender, RoutedEventArgs e)
        {
            CheckLicense();
        }

        /// <summary>
        /// Loads an embedded XAML resource whose root element is a Style, using the same naming
        /// rule as LoadControlTemplate. It returns null when the resource is missing, when the root
        /// is some other type (the as cast yields null), or when loading throws, in which case the
        /// full exception text is shown first.
        /// </summary>
        private Style ControlStyle(string StyleName)
        {
            Style style = null;

            System.IO.Stream stream = null;
            try
            {
                stream = this.GetType().Module.Assembly.GetManifestResourceStream(StyleName + ".xaml");
                if (stream == null)
                    return null;

                style = System.Windows.Markup.XamlReader.Load(stream) as Style;
                stream.Close();
                return style;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), e.TargetSite.ToString());
                return null;
            }
        }

        /// <summary>
        /// Keeps Template out of XAML serialization, since the constructor reloads it from the
        /// embedded resource; every other property follows the base rule.
        /// </summary>
        protected override bool ShouldSerializeProperty(DependencyProperty dp)
        {
            if (dp == Control.TemplateProperty)
                return false;

            return base.ShouldSerializeProperty(dp);
        }

        /// <summary>
        /// Returns true at once if LicenseManager reports that the trial dialog has already been
        /// shown; otherwise asks it whether the runtime type of this control, which may be a
        /// subclass, is licensed.
        /// </summary>
        private bool CheckLicense()
        {
            if (ZalveFen.Common.Managers.LicenseManager.bShowedTrialDialog)
                return true;
            else
                return ZalveFen.Common.Managers.LicenseManager.IsLicensed(this.GetType());
        }

        /// <summary>
        /// Scans the public types of the assembly defining CommonButtonBase for types assignable to
        /// ButtonBase, skips any whose name contains "Base", so CommonToggleButtonBase is passed
        /// over, creates one instance of each remaining type and pairs it with its short name. A
        /// ControlFamily is built only when at least one control was found.
        /// </summary>
        private void ConstructObjectList()
        {
            List<Controls> clist = new List<Controls>();
            
            Type[] exportedTypes = typeof(CommonButtonBase).Assembly.GetExportedTypes();
            foreach (Type exportedType in exportedTypes)
            {

                if (typeof(ButtonBase).IsAssignableFrom(exportedType))
                {
                    if (exportedType.UnderlyingSystemType.Name.Contains("Base"))
                        continue;

                    string cName = exportedType.UnderlyingSystemType.Name;
                    // Assembly.CreateInstance calls the public parameterless constructor and
                    // returns null if no type by that full name is found.
                    object oControl = exportedType.Assembly.CreateInstance(exportedType.FullName);
                    clist.Add(new Controls(oControl, cName));
                }
            }

            Controls[] controlArray = clist.ToArray();
            if (controlArray.Length > 0)
            {
                ControlFamily controls = new ControlFamily(controlArray);
            }

        }

        
    }
}

/// <summary>
/// Keeps its own copy of the array, filled slot by slot, so later changes to the caller's array
/// slots do not reach it, though the Controls objects themselves are shared.
/// </summary>
public class ControlFamily : IEnumerable
{
    private Controls[] _Controls;
    public ControlFamily(Controls[] cArray)
    {
        _Controls = new Controls[cArray.Length];
        for (int i = 0; i < cArray.Length; i++)
        {
            _Controls[i] = cArray[i];
        }
    }

    #region IEnumerable Members

    /// <summary>
    /// Each call hands a new ControlFamilyEnum the internal array, so separate foreach loops keep
    /// separate positions.
    /// </summary>
    public IEnumerator GetEnumerator()
    {
        return new ControlFamilyEnum(_Controls);
    }

    #endregion
}

/// <summary>
/// Walks a Controls array by index, starting before the first element. With two elements, MoveNext
/// moves position to 0 and then 1, returning true, then to 2, returning false; further calls keep
/// incrementing and keep returning false.
/// </summary>
class ControlFamilyEnum : IEnumerator
{
    public Controls[] _Controls;
    // Enumerators are positioned before the first element
    // until the first MoveNext() call.
    int position = -1;

    public ControlFamilyEnum(Controls[] cList)
    {
        _Controls = cList;
    }

    #region IEnumerator Members

    public object Current
    {
        get
        {
            try
            {
                // Reading before the first MoveNext (position -1) or past the end indexes outside
                // the array, and that IndexOutOfRangeException becomes the
                // InvalidOperationException that IEnumerator callers expect.
                return _Controls[position];
            }
            catch (IndexOutOfRangeException)
            {
                throw new System.InvalidOperationException();
            }
        }
    }

    public bool MoveNext()
    {
        position++;
        return (position < _Controls.Length);
    }


    /// <summary>
    /// Returns to the before-first state, so the next MoveNext yields element 0.
    /// </summary>
    public void Reset()
    {
        position = -1;
    }

    #endregion
}

/// <summary>
/// Pairs one control instance with its type name as gathered by ConstructObjectList; both values
/// are fixed at construction.
/// </summary>
public class Controls
{
    private string sName = string.Empty;
    private object oControl = null;

    public Controls(object oControl, string sName)
    {
        this.sName = sName;
        this.oControl = oControl;
    }

}
