/*
 * Supplies the shared behaviour of the library's buttons. At construction it reads a XAML resource
 * dictionary embedded in the concrete button's assembly and takes the template and style from it.
 * It then keeps a named border in that template in step with the button's state. Mouse enter,
 * mouse leave, focus loss and load all go through one helper that sets that border's thickness
 * from FocusBorderThickness, and enabling or disabling paints or clears a dark overlay on the same
 * border. Both helpers look the border up fresh each time and do nothing when the template lacks
 * it, while the loaded style is kept so serialization can leave it out.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.ComponentModel;
using System.Windows.Media;
using ZalveFen.Common.Managers;

namespace ZalveFen.Common.BaseClasses
{
    public abstract class CommonButtonBase : System.Windows.Controls.Button
    {
        /// <summary>
        /// Style read from the embedded dictionary, kept so ShouldSerializeProperty can tell it
        /// apart from a style set later by the user; it stays null when loading fails.
        /// </summary>
        private System.Windows.Style _Style = null;
        /// <param name="StyleName">The name of the XAML resource file with styles etc</param>
        public CommonButtonBase(string StyleName)
        {
            //Load XAML Style data
            try
            {
                // Derived classes pass the resource base name; a missing or unreadable resource
                // leaves the button with its default look rather than failing construction.
                LoadControlTemplate(StyleName);
            }
            catch (Exception)
            { }

            // The disabled overlay and the focus ring are both drawn on the template's
            // PART_UserHintBorder, which these handlers look up each time they run.
            this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(CommonButtonBase_IsEnabledChanged);
            this.Loaded += new RoutedEventHandler(CommonButtonBase_Loaded);
        }

        void CommonButtonBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (!CheckLicense())
            {
            }

            // The ring starts hidden: size 0 sets every side of the hint border to zero thickness.
            SetIndicatorBorderSize(0);
            CommonButtonBase_IsEnabledChanged(this, new DependencyPropertyChangedEventArgs());
        }

        private bool CheckLicense()
        {
            return (ZalveFen.Common.Managers.LicenseManager.bShowedTrialDialog || ZalveFen.Common.Managers.LicenseManager.IsLicensed(this.GetType()));
        }

        #region DependencyProperties
        /// <summary>
        /// Used to Get or Set the CornerRadius property.
        /// The CornerRadius represents the curve of the edges of the button.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius",
            typeof(CornerRadius), typeof(CommonButtonBase), new PropertyMetadata(new CornerRadius(5.0)));

        /// <summary>
        /// Used to Get or Set the FoucsBrush that appears around the outseide edge of the button
        /// when hovering over the button.
        /// </summary>
        public static readonly DependencyProperty FocusBrushProperty = DependencyProperty.Register("FocusBrush",
            typeof(Brush), typeof(CommonButtonBase), new PropertyMetadata(new SolidColorBrush(Colors.Gold)));

        /// <summary>
        /// Used to Get or Set the FocusBorderThickness property.
        /// The FocusBorderThickness represents the thickness of the border that appears around the outside edge 
        /// of the button when hovering over the button.
        /// </summary>
        public static readonly DependencyProperty FocusBorderThicknessProperty = DependencyProperty.Register("FocusBorderThickness",
            typeof(Thickness), typeof(CommonButtonBase), new PropertyMetadata(new Thickness(2.0)));

        /// <summary>
        /// Used to Get or Set the InnerBorderBrush, the border color.
        /// </summary>
        public static readonly DependencyProperty InnerBorderBrushProperty = DependencyProperty.Register("InnerBorderBrush",
            typeof(Brush), typeof(CommonButtonBase), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        /// <summary>
        /// Used to Get or Set the InnerCornerRadius property.
        /// The InnerCornerRadius represents the curve of the edges of the inner border.
        /// </summary>
        public static readonly DependencyProperty InnerCornerRadiusProperty = DependencyProperty.Register("InnerCornerRadius",
            typeof(CornerRadius), typeof(CommonButtonBase), new PropertyMetadata(new CornerRadius(5.0)));

        /// <summary>
        /// Used to Get or Set the InnerBorderThickness property.
        /// The InnerBorderThickness represents the thickness of the inner border of the button.
        /// </summary>
        public static readonly DependencyProperty InnerBorderThicknessProperty = DependencyProperty.Register("InnerBorderThickness",
            typeof(Thickness), typeof(CommonButtonBase), new PropertyMetadata(new Thickness(2.0)));

        /// <summary>
        /// Used to Get or Set the Brush that appears over the entire button
        /// </summary>
        /// <remarks>
        /// A base class does not know how to properly apply the Brush, this will be defined
        /// in a derived class.
        /// </remarks>
        public static readonly DependencyProperty GlareBrushProperty = DependencyProperty.Register("GlareBrush",
            typeof(Brush), typeof(CommonButtonBase), new PropertyMetadata(null));
        #endregion

        #region Public Properties

        /// <summary>
        /// Get or set the corner radius for the outside border of the button.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the corner radius for the outside border of the button.")]
        public CornerRadius CornerRadius
        {
            // Unboxes the stored value; while unset it is the 5.0 default from the registration.
            get { return (CornerRadius)this.GetValue(CornerRadiusProperty); }
            set { this.SetValue(CornerRadiusProperty, value); }
        }


        /// <summary>
        /// Get or set the brush that appears on the outside of the button
        /// when hovering over the button.
        /// </summary>
        [Browsable(true)]
        [Category("Brushes")]
        [Description("Get or set the brush that appears on the outside of the button when hovering over the button.")]
        public Brush FocusBrush
        {
            // The as cast returns null for a null value instead of throwing.
            get { return this.GetValue(FocusBrushProperty) as Brush; }
            set
            {
                this.SetValue(FocusBrushProperty, value);
            }
        }


        /// <summary>
        /// Get or set the thickness of the focus ring.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the thickness of the focus ring.")]
        public Thickness FocusBorderThickness
        {
            // FocusBorderThickness feeds SetIndicatorBorderSize: it is used unchanged while
            // hovered and reduced by 2 per side for the ring shown when focused but not hovered.
            get { return (Thickness)this.GetValue(FocusBorderThicknessProperty); }
            set { this.SetValue(FocusBorderThicknessProperty, value); }
        }

        /// <summary>
        /// Get or set the corner radius for the inner border of the button.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the corner radius for the inner border of the button.")]
        public CornerRadius InnerCornerRadius
        {
            get { return (CornerRadius)this.GetValue(InnerCornerRadiusProperty); }
            set
            {
                this.SetValue(InnerCornerRadiusProperty, value);
            }
        }

        /// <summary>
        /// Get or set the inner border color.
        /// </summary>
        [Browsable(true)]
        [Category("Brushes")]
        [Description("Get or set the inner border color.")]
        public Brush InnerBorderBrush
        {
            get { return this.GetValue(InnerBorderBrushProperty) as Brush; }
            set
            {
                this.SetValue(InnerBorderBrushProperty, value);
            }
        }

        /// <summary>
        /// Get or set the thickness of the inside border.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the thickness of the inside border.")]
        public Thickness InnerBorderThickness
        {
            get { return (Thickness)this.GetValue(InnerBorderThicknessProperty); }
            set { this.SetValue(InnerBorderThicknessProperty, value); }
        }


        /// <summary>
        /// Get or set the glare over the entire button.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the glare over the entire button.")]
        public Brush GlareBrush
        {
            // While unset this is null, since the registration default is null.
            get { return this.GetValue(GlareBrushProperty) as Brush; }
            set { this.SetValue(GlareBrushProperty, value); }
        }
        #endregion


        #region Helper Methods
        /// <summary>
        /// Looks up StyleName + ".xaml" in the manifest of the assembly that defines the runtime
        /// type, so a derived button finds the resource in its own assembly; for ArrowButton the
        /// name is ZalveFen.Buttons.ArrowButton.xaml. The dictionary is expected to hold a
        /// ControlTemplate under ctlTemplate and a Style under ctlStyle, and a missing key yields
        /// null for that member. Any parse or cast failure is swallowed.
        /// </summary>
        protected void LoadControlTemplate(string StyleName)
        {
            ResourceDictionary xamlTemplates = null;
            try
            {
                System.IO.Stream csTemplate = GetType().Module.Assembly.GetManifestResourceStream(StyleName + ".xaml");
                // No such resource: return before touching Template or Style.
                if (csTemplate == null)
                    return;

                xamlTemplates = (ResourceDictionary)System.Windows.Markup.XamlReader.Load(csTemplate);

                //Set the visual template
                csTemplate.Close();
                this.Template = (ControlTemplate)xamlTemplates["ctlTemplate"];

                //The style may apply additional UI members like a tooltip, so set that as well                
                _Style = (Style)xamlTemplates["ctlStyle"];
                // _Style and Style now hold the same object; that identity is what
                // ShouldSerializeProperty checks.
                this.Style = _Style;               
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Keeps the look loaded from the embedded resource out of serialized output, for example
        /// from XamlWriter: Template is never written, and Style is written only when it is no
        /// longer the instance this class loaded. All other properties follow the base rules.
        /// </summary>
        protected override bool ShouldSerializeProperty(DependencyProperty dp)
        {
            if(dp == Control.TemplateProperty)
                return false;

            if(dp == FrameworkElement.StyleProperty)
            {
                System.Windows.Style controlStyle = this.GetValue(FrameworkElement.StyleProperty) as Style;
                // Reference comparison: once a user style replaces the loaded one, it is
                // serialized as usual.
                if(_Style == controlStyle)
                    return false;
            }

            return base.ShouldSerializeProperty(dp);
        }

        /// <summary>
        /// A disabled button gets a black overlay with alpha 85 of 255, about a third opaque, on
        /// the hint border. Re-enabling clears that background so the content shows through again,
        /// and without the named border nothing changes.
        /// </summary>
        void CommonButtonBase_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Border bd = UserHintBorder();
            if (bd == null)
                return;

            if (this.IsEnabled)
                bd.Background = null;
            else
            {
                bd.Background = new SolidColorBrush(Color.FromArgb(85, 0x00, 0x00, 0x00));
            }
        }        

        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // 2.0 is not a width here; it selects the last branch of SetIndicatorBorderSize, which
            // applies FocusBorderThickness unchanged.
            SetIndicatorBorderSize(2.0);
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // If the button still has focus after the pointer leaves, a thinner ring stays
            // visible; otherwise the ring is hidden.
            if (this.IsFocused)
            {
                SetIndicatorBorderSize(1.0);
            }
            else
            {
                SetIndicatorBorderSize(0.0);
            }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            // Losing focus hides the ring even while the pointer is still over the button; it
            // returns on the next mouse enter.
            SetIndicatorBorderSize(0.0);
        }

        /// <summary>
        /// size is a mode code, not a thickness: 0 hides the ring, 1 draws the reduced focus ring,
        /// and any other value draws FocusBorderThickness as is.
        /// </summary>
        private void SetIndicatorBorderSize(double size)
        {
            Border bd = UserHintBorder();
            if (bd == null)
                return;

            if (size == 1.0)
            {
                // Each side is FocusBorderThickness minus 2, floored at 1 for sides of 2 or less;
                // for example the default 2 on every side gives 1, and a side of 5 gives 3.
                bd.BorderThickness = new Thickness(
                    FocusBorderThickness.Left <= 2 ? 1 : FocusBorderThickness.Left - 2,
                    FocusBorderThickness.Top <= 2 ? 1 : FocusBorderThickness.Top - 2,
                    FocusBorderThickness.Right <= 2 ? 1 : FocusBorderThickness.Right - 2,
                    FocusBorderThickness.Bottom <= 2 ? 1 : FocusBorderThickness.Bottom - 2);

                if (this.GetType() == typeof(CommonButtonBase))
                {
                    bd.Margin = new Thickness(0.0);

                    if (bd.BorderThickness.Left == 1.0)
                    {
                        bd.Margin = new Thickness(1.0);
                    }
                }
            }
            else if (size == 0.0)
                bd.BorderThickness = new Thickness(0.0);
            else
                bd.BorderThickness = FocusBorderThickness;
        }

        /// <summary>
        /// Returns null when no template is set, or when it has no element named
        /// PART_UserHintBorder that is a Border; callers treat null as nothing to do.
        /// </summary>
        private Border UserHintBorder()
        {
            if (this.Template == null)
                return null;

            return this.Template.FindName("PART_UserHintBorder", this) as Border;
        }
        #endregion
    }
}
