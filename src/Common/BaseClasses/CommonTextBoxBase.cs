/*
 * Builds a WPF TextBox base whose look comes from a XAML resource dictionary embedded in the
 * assembly, chosen by the style name a subclass passes to the constructor. The constructor loads
 * and applies that template and style, then hooks Loaded and IsEnabledChanged. Loaded collapses
 * the focus ring, applies the disabled mask and shows the watermark. After that, the mouse and
 * focus overrides drive two template parts found by name: PART_FocusBorder for the ring and
 * PART_Watermark for the hint label. Both react only once a template containing them has been
 * applied. The dependency properties hold appearance settings that the ring logic reads and the
 * template can use.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Security.Permissions;
using System.Security;
using System.IO;


using ZalveFen.Common.Primitives;
using ZalveFen.Common.Managers;





namespace ZalveFen.Common.BaseClasses
{
    /// <summary>
    /// Abstract class for creating a common TextBox
    /// </summary>
    [DefaultProperty("Text")]
    [ToolboxItem(false)]
    public abstract class CommonTextBoxBase : TextBox
    {
        /// <summary>
        /// Holds the exact Style instance loaded from the embedded resource, so
        /// ShouldSerializeProperty can tell it apart from a style set later; it stays null when no
        /// resource was found.
        /// </summary>
        private Style _Style = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="StyleName">The default control style</param>
        public CommonTextBoxBase(string StyleName)
        {
            //Load the style
            try
            {
                // A failure here is shown in a message box captioned with the failing method's
                // name, and construction goes on to hook the events with whatever template is in
                // place.
                LoadControlTemplate(StyleName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ex.TargetSite.ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            IsEnabledChanged += new DependencyPropertyChangedEventHandler(CommonTextBoxBase_IsEnabledChanged);
            Loaded += new RoutedEventHandler(CommonTextBoxBase_Loaded);
        }

        private void CommonTextBoxBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (!CheckLicense())
            {
            }

            // Starts with the ring at zero thickness, since no mouse or focus event has happened
            // yet.
            SetIndicatorBorderSize(0);
            // Replays the enabled-state logic now that the template part can be found, because a
            // change before load found no border to paint; the handler reads IsEnabled itself, so
            // the empty event args are never used.
            CommonTextBoxBase_IsEnabledChanged(this, new DependencyPropertyChangedEventArgs());

            //Show the watermark
            ShowWatermark();
        }

        /// <summary>
        /// The corner radius of the control
        /// </summary>
        [Category("Appearance")]
        [Description("Get or set the corner radius for the outside border of the textbox.")]
        [Browsable(true)]
        public CornerRadius CornerRadius
        {
            get { return ((CornerRadius)GetValue(CornerRadiusProperty)); }
            set { base.SetValue(CornerRadiusProperty, value); }
        }
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(CommonTextBoxBase), new PropertyMetadata(new CornerRadius(5)));



        /// <summary>
        /// The focus ring thickness of the control
        /// </summary>
        [Category("Appearance")]
        [Description("Get or set the thickness of the focus ring.")]
        [Browsable(true)]
        public Thickness FocusBorderThickness
        {
            get { return ((Thickness)GetValue(FocusBorderThicknessProperty)); }
            set { base.SetValue(FocusBorderThicknessProperty, value); }
        }
        /// <summary>
        /// FocusBorderThickness is the full ring width used on hover; a Left side of 0 turns the
        /// ring off entirely in SetIndicatorBorderSize.
        /// </summary>
        public static readonly DependencyProperty FocusBorderThicknessProperty = DependencyProperty.Register("FocusBorderThickness", typeof(Thickness), typeof(CommonTextBoxBase), new PropertyMetadata(new Thickness(2)));



        /// <summary>
        /// The inner border corner radius of the control
        /// </summary>
        [Description("Get or set the corner radius for the inner border of the textbox.")]
        [Browsable(true)]
        [Category("Appearance")]
        public CornerRadius InnerCornerRadius
        {
            get { return ((CornerRadius)GetValue(InnerCornerRadiusProperty)); }
            set { base.SetValue(InnerCornerRadiusProperty, value); }
        }
        public static readonly DependencyProperty InnerCornerRadiusProperty = DependencyProperty.Register("InnerCornerRadius", typeof(CornerRadius), typeof(CommonTextBoxBase), new PropertyMetadata(new CornerRadius(5)));



        /// <summary>
        /// The background brush when hovering the mouse
        /// </summary>
        [Category("Brushes")]
        [Browsable(true)]
        [Description("Get or set the brush that appears on the outside of the textbox when hovering over the button.")]
        public Brush FocusBrush
        {
            get
            {
                return GetValue(FocusBrushProperty) as Brush;
            }
            set
            {
                SetValue(FocusBrushProperty, value);
            }
        }
        /// <summary>
        /// Assigned to the ring's BorderBrush on every size change; the default gold brush is one
        /// object shared by all instances through the metadata, which is why the fade code copies a
        /// sealed brush before animating.
        /// </summary>
        public static readonly DependencyProperty FocusBrushProperty = DependencyProperty.Register("FocusBrush", typeof(Brush), typeof(CommonTextBoxBase), new PropertyMetadata(new SolidColorBrush(Colors.Gold)));



        /// <summary>
        /// The foreground brush of the watermark text
        /// </summary>
        [Description("Get or set the Watermark foreground brush.")]
        [Browsable(true)]
        [DefaultValue("LightGray")]
        [Category("Watermark")]
        public Brush WatermarkBrush
        {
            get
            {
                return GetValue(WatermarkBrushProperty) as Brush;
            }
            set
            {
                SetValue(WatermarkBrushProperty, value);
            }
        }
        public static readonly DependencyProperty WatermarkBrushProperty = DependencyProperty.Register("WatermarkBrush", typeof(Brush), typeof(CommonTextBoxBase), new PropertyMetadata(new SolidColorBrush(Colors.LightGray)));
        

        /// <summary>
        /// The font family of the watermark text
        /// </summary>
        [Description("Get or set the Watermark font family.")]
        [Category("Watermark")]
        [Browsable(true)]
        [DefaultValue("Tahoma")]
        public FontFamily WatermarkFontFamily
        {
            get
            {
                return GetValue(WatermarkFontFamilyProperty) as FontFamily;
            }
            set
            {
                SetValue(WatermarkFontFamilyProperty, value);
            }
        }
        public static readonly DependencyProperty WatermarkFontFamilyProperty = DependencyProperty.Register("WatermarkFontFamily", typeof(FontFamily), typeof(CommonTextBoxBase), new PropertyMetadata(new FontFamily("Arial")));
        

        /// <summary>
        /// The font style of the watermark text
        /// </summary>
        [Description("Get or set the Watermark font style.")]
        [Browsable(true)]
        [DefaultValue("Italic")]
        [Category("Watermark")]
        public FontStyle WatermarkFontStyle
        {
            get { return (FontStyle)GetValue(WatermarkFontStyleProperty); }
            set { base.SetValue(WatermarkFontStyleProperty, value); }
        }
        public static readonly DependencyProperty WatermarkFontStyleProperty = DependencyProperty.Register("WatermarkFontStyle", typeof(FontStyle), typeof(CommonTextBoxBase), new PropertyMetadata(FontStyles.Italic));



        /// <summary>
        /// The text displayed in the watermark
        /// </summary>
        [DefaultValue("")]
        [Description("Get or set the Watermark text.")]
        [Browsable(true)]
        [Category("Watermark")]
        public string WatermarkText
        {
            get
            {
                return GetValue(WatermarkTextProperty) as string;
            }
            set
            {
                SetValue(WatermarkTextProperty, value);
            }
        }
        /// <summary>
        /// This class never reads the text itself; ShowWatermark and HideWatermark only switch the
        /// visibility of the PART_Watermark label, so the template decides how this value is shown.
        /// </summary>
        public static readonly DependencyProperty WatermarkTextProperty = DependencyProperty.Register("WatermarkText", typeof(string), typeof(CommonTextBoxBase), new PropertyMetadata("Enter Text Here"));


     

         /// <summary>
        /// The font size of the watermark text
        /// </summary>
        [DefaultValue(11)]
        [Description("Get or set the Watermark font size.")]
        [Browsable(true)]
        [Category("Watermark")]
        public double WatermarkFontSize
        {
            get { return (double)GetValue(WatermarkFontSizeProperty); }
            set { base.SetValue(WatermarkFontSizeProperty, value); }
        }
        public static readonly DependencyProperty WatermarkFontSizeProperty = DependencyProperty.Register("WatermarkFontSize", typeof(double), typeof(CommonTextBoxBase), new PropertyMetadata(12d));



        /// <summary>
        /// Watermark opacity
        /// </summary>
        [Browsable(true)]
        [DefaultValue(0.50)]
        [Category("Watermark")]
        [Description("Get or set the Watermark Opacity.")]
        public double WatermarkOpacity
        {
            get { return (double)GetValue(WatermarkOpacityProperty); }
            set { base.SetValue(WatermarkOpacityProperty, value); }
        }
        public static readonly DependencyProperty WatermarkOpacityProperty = DependencyProperty.Register("WatermarkOpacity", typeof(double), typeof(CommonTextBoxBase), new PropertyMetadata(1.0));



        /// <summary>
        /// The inner border thickness of the control
        /// </summary>
        [Description("Get or set the thickness of the focus ring.")]
        [Category("Appearance")]
        [Browsable(true)]
        public Thickness InnerBorderThickness
        {
            get { return ((Thickness)GetValue(InnerBorderThicknessProperty)); }
            set { base.SetValue(InnerBorderThicknessProperty, value); }
        }
        public static readonly DependencyProperty InnerBorderThicknessProperty = DependencyProperty.Register("InnerBorderThickness", typeof(Thickness), typeof(CommonTextBoxBase), new PropertyMetadata(new Thickness(3)));



        /// <summary>
        /// The inner border brush of the control
        /// </summary>
        [Description("Get or set the brush that appears on the outside of the passwordbox when hovering over the button.")]
        [Browsable(true)]
        [Category("Brushes")]
        public Brush InnerBorderBrush
        {
            get
            {
                return GetValue(InnerBorderBrushProperty) as Brush;
            }
            set
            {
                SetValue(InnerBorderBrushProperty, value);
            }
        }
        public static readonly DependencyProperty InnerBorderBrushProperty = DependencyProperty.Register("InnerBorderBrush", typeof(Brush), typeof(CommonTextBoxBase), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        /// <summary>
        /// License Validator
        /// </summary>
        /// <returns></returns>
        private bool CheckLicense()
        {
            // A set trial-dialog flag makes the check return true; otherwise IsLicensed receives
            // the runtime type, such as a derived TextBox, rather than this base class.
            if (ZalveFen.Common.Managers.LicenseManager.bShowedTrialDialog)
                return true;             

            return ZalveFen.Common.Managers.LicenseManager.IsLicensed(this.GetType());
        }

        /// <summary>
        /// Tells the designer not to serialize the control style and template properties
        /// </summary>
        /// <param name="dp"></param>
        /// <returns></returns>
        protected override bool ShouldSerializeProperty(DependencyProperty dp)
        {
            // The template comes from the embedded resource, so the designer never writes it out.
            if (ReferenceEquals(dp, Control.TemplateProperty))
                return false;

            if (ReferenceEquals(dp, Control.StyleProperty))
            {
                Style style = GetValue(Control.StyleProperty) as Style;
                // Only the style this control loaded itself is suppressed; a style assigned
                // afterward is a different instance and falls through to the base rule.
                if (ReferenceEquals(_Style, style))
                    return false;
            }

            return base.ShouldSerializeProperty(dp);
        }

        /// <summary>
        /// Load the content resource xaml
        /// </summary>
        internal void LoadControlTemplate( string StyleName)
        {
            // For StyleName "TextBox" the lookup below asks the runtime type's assembly for
            // "ZalveFen.InputControls.TextBox.xaml", so a subclass in another assembly must embed
            // its own resource under that prefix.
            ResourceDictionary acResource = null;
            Stream acStream = null;
            try
            {
                //Load the xaml control from the base assembly, just provide the file name without the extension
                //This snippet is required for any custom control to get the right root path
                acStream = GetType().Module.Assembly.GetManifestResourceStream("ZalveFen.InputControls." + StyleName + ".xaml");
                // A missing resource is not treated as an error: the method returns and the
                // control keeps whatever template and style it already had.
                if (acStream == null) return;

                // The dictionary must contain the keys ctlTemplate and ctlStyle; an entry of the
                // wrong type makes the cast throw back out to the constructor's message box.
                acResource = (ResourceDictionary)XamlReader.Load(acStream);
                acStream.Close();
                Template = (ControlTemplate)acResource["ctlTemplate"];

                // Kept in _Style as well as applied, so ShouldSerializeProperty can recognize it
                // by reference.
                _Style = (Style)acResource["ctlStyle"];
                Style = _Style;

            }
            catch (Exception ex)
            {
                throw;
            }
        }


        #region IsEnabledChanged
        /// <summary>
        /// Paints a dark translucent background over PART_FocusBorder while disabled and clears it
        /// when enabled; it does nothing until that template part exists.
        /// </summary>
        void CommonTextBoxBase_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Border bdr = FocusBorder();
            if (bdr == null) return;

            //Apply a 40% transparency mask to the indicator
            if (IsEnabled)
                bdr.Background = null;
            else
                bdr.Background = new SolidColorBrush(Color.FromArgb(85, 0, 0, 0));
        }
        #endregion


        #region Focus Behavior


        /// <summary>
        /// When the mouse enters make visible
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // Hover always shows the full-width ring, fading it in if it was collapsed.
            SetIndicatorBorderSize(2);
        }

        /// <summary>
        /// When the mouse exits make hidden
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // A focused box keeps a thinner ring after the mouse leaves, and an unfocused one
            // drops the ring completely.
            if (IsFocused)
                SetIndicatorBorderSize(1);
            else
                SetIndicatorBorderSize(0);
        }


        /// <summary>
        /// When control receives focus hide the watermark
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // The hint is hidden on focus whether or not the box already holds text.
            HideWatermark();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// When control loses focus hide the ring and show the watermark
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            // Losing focus removes the ring even if the mouse is still over the control;
            // ShowWatermark then brings the hint back only when Text is empty.
            SetIndicatorBorderSize(0);
            ShowWatermark();
        }

        /// <summary>
        /// Sets the FocusBorder Opacity
        /// </summary>
        /// <param name="size">0 | 1 | 2</param>
        private void SetIndicatorBorderSize(double size)
        {
            // The size argument is a mode rather than a width: 0 collapses the ring, 1 draws a
            // thinner ring, and any other value draws the full FocusBorderThickness.
            Border bdr = FocusBorder();
            bool borderWasHidden = false;

            // A missing border part, or a FocusBorderThickness whose Left side is 0, leaves the
            // ring untouched even if the other sides are non-zero.
            if (bdr == null || FocusBorderThickness.Left == 0) return;

            //Copy the brush
            bdr.BorderBrush = FocusBrush;

            //Configure the border thickness
            if (size == 1)
            {
                // A current Left of 0 means the ring is collapsed, which marks this change as one
                // that should fade in.
                if (bdr.BorderThickness.Left == 0)
                    borderWasHidden = true;

                // Each side shrinks by 2 but never drops below 1; for example, the default 2
                // becomes 1 and a side of 5 becomes 3.
                bdr.BorderThickness = new Thickness(FocusBorderThickness.Left <= 2 ? 1 : FocusBorderThickness.Left - 2,
                                                    FocusBorderThickness.Top <= 2 ? 1 : FocusBorderThickness.Top - 2,
                                                    FocusBorderThickness.Right <= 2 ? 1 : FocusBorderThickness.Right - 2,
                                                    FocusBorderThickness.Bottom <= 2 ? 1 : FocusBorderThickness.Bottom - 2);
            }
            else if (size == 0)
            {
                bdr.BorderThickness = new Thickness(0);
            }
            else
            {
                if (bdr.BorderThickness.Left == 0)
                    borderWasHidden = true;

                bdr.BorderThickness = FocusBorderThickness;
            }


            //Fade the ring in 0.5 seconds
            if (borderWasHidden)
            {
                // A sealed brush cannot be animated, so a copy is made, assigned and animated
                // instead, leaving the FocusBrush value itself unchanged.
                if (bdr.BorderBrush.IsSealed)
                    bdr.BorderBrush = bdr.BorderBrush.Clone();
                // Opacity runs from 0 to 1 over half a second and then holds at 1, since HoldEnd
                // is the animation's default fill behavior.
                DoubleAnimation da = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(.5)));
                bdr.BorderBrush.BeginAnimation(Brush.OpacityProperty, da);
            }

        }

        /// <summary>
        /// Accessor for the border
        /// </summary>
        /// <returns></returns>
        Border FocusBorder()
        {
            // Returns null when no template is set, so every caller must handle a missing border.
            if (Template == null) return null;
            // Looks the part up by name in the template instance applied to this control; a
            // missing name or a non-Border element gives null.
            return Template.FindName("PART_FocusBorder", this) as Border;
        }

        #endregion


        #region Watermark Actions

        /// <summary>
        /// Shows the watermark if the textbox is empty
        /// </summary>
        private void ShowWatermark()
        {
            try
            {
                // Any exception during the lookup, such as the one a null Template causes, is
                // swallowed and the watermark is left as it was.
                Label wm = Template.FindName("PART_Watermark", this) as Label;
                // The hint appears only when Text is exactly empty; a box holding just spaces
                // keeps it hidden.
                if (wm != null && Text == "")
                    wm.Visibility = System.Windows.Visibility.Visible;

            }
            catch (Exception ex)
            {
                return;
            }
        }

        /// <summary>
        /// Hides the watermark
        /// </summary>
        private void HideWatermark()
        {
            try
            {
                // Hidden, unlike Collapsed, keeps the label's layout space, so hiding the hint
                // does not resize the template.
                Label wm = Template.FindName("PART_Watermark", this) as Label;
                if (wm != null)
                    wm.Visibility = System.Windows.Visibility.Hidden;

            }catch (Exception ex)
            {
                return;
            }
        }

        #endregion
    }
}
