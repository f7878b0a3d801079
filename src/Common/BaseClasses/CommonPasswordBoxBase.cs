using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Resources;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using ZalveFen.Common.Managers;

namespace ZalveFen.Common.BaseClasses
{
    [ToolboxItem(false)]
    public abstract class CommonPasswordBoxBase : Control
    {
        #region Attribute

        private bool _isFocused = false;
        Style _Style = null;

        public CommonPasswordBoxBase(string StyleName)
        {
            try
            {
                LoadControlTemplate(StyleName);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, ex.TargetSite.ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(CommonPasswordBoxBase_IsEnabledChanged);
            this.Loaded += new RoutedEventHandler(CommonPasswordBoxBase_Loaded);
        }



        void CommonPasswordBoxBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (!CheckLicense())
            {
            }

            SetIndicatorBorderSize(0);
            CommonPasswordBoxBase_IsEnabledChanged(this, new DependencyPropertyChangedEventArgs());

            PasswordBox passBox = this.Template.FindName("PART_PasswordBox", this) as PasswordBox;
            if (passBox != null)
            {
                passBox.GotFocus += new RoutedEventHandler(_passBox_GotFocus);
                passBox.LostFocus += new RoutedEventHandler(_passBox_LostFocus);
            }

            Label watermark = this.Template.FindName("PART_Watermark", this) as Label;

            if (watermark != null)
                watermark.MouseDown += new System.Windows.Input.MouseButtonEventHandler(_passBox_MouseDown);

            this.Focusable = false;

            show_watermark();
        }

        void _passBox_GotFocus(object sender, RoutedEventArgs e)
        {
            _isFocused = true;
            hide_watermark();                                               
        }

        void _passBox_LostFocus(object sender, RoutedEventArgs e)
        {
            _isFocused = false;
            SetIndicatorBorderSize(0);
            show_watermark();   
        }

        void _passBox_MouseDown(object sender, System.Windows.RoutedEventArgs e)
        {
            hide_watermark();   
            PasswordBox password = this.Template.FindName("PART_PasswordBox", this) as PasswordBox;
            e.Handled = true;
            password.Focus();   
        }

        #endregion

        #region Properties

        #region PasswordChar

        /// <summary>
        /// Dependency property that identifies the PasswordChar.
        /// The PasswordChar is the character used to mask the password.
        /// <para />Typed: System.Char
        /// </summary>
        public static readonly DependencyProperty PasswordCharProperty =
            DependencyProperty.Register("PasswordChar", typeof(char), typeof(CommonPasswordBoxBase));

        [Description("Get or set the password character."), Browsable(true)]
        public char PasswordChar
        {
            get { return (char)GetValue(PasswordCharProperty); }
            set { SetValue(PasswordCharProperty, value); }
        }

        #endregion PasswordChar Property

        #region Password
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.Register("Password", typeof(string), typeof(CommonPasswordBoxBase));

        [Description("Get the password."), Browsable(true)]
        public string Password
        {
            get
            {
                PasswordBox passBox = this.Template.FindName("PART_PasswordBox", this) as PasswordBox;
                if (passBox != null)
                {
                    return passBox.Password;
                }
                else return "";
            }
        }
     
        #endregion Password Property


        #region CornerRadius

        /// <summary>
        /// Dependency property that identifies the CornerRadius.
        /// This will effect the Outside border of the passwordbox.
        /// <para />Typed: System.Windows.CornerRadius
        /// <para />Default: 10
        /// <para />Category: Apperance
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(CommonPasswordBoxBase), new PropertyMetadata(new CornerRadius(10)));

        [Category("Appearance"), Browsable(true), Description("Get or set the corner radius for the outside border of the passwordbox.")]
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        #endregion CornerRadius Property

        #region FocusBorderThickness

        /// <summary>
        /// Dependency property that identifies the FocusBorderThickness.
        /// This determines the thickness of the focus ring.
        /// <para />Typed: System.Windows.Thickness
        /// <para />Default: 2
        /// <para />Category: Appearance
        /// </summary>
        public static readonly DependencyProperty FocusBorderThicknessProperty =
            DependencyProperty.Register("FocusBorderThickness", typeof(Thickness), typeof(CommonPasswordBoxBase), new PropertyMetadata(new Thickness(2)));

        [Description("Get or set the thickness of the focus ring."), Category("Appearance"), Browsable(true)]
        public Thickness FocusBorderThickness
        {
            get { return (Thickness)GetValue(FocusBorderThicknessProperty); }
            set { SetValue(FocusBorderThicknessProperty, value); }
        }

        #endregion CornerRadius Property

        #region InnerCornerRadius

        /// <summary>
        /// Dependency property that identifies the InnerCornerRadius.
        /// This will effect the Inner border of the passwordbox.
        /// <para />Typed: System.Windows.CornerRadius
        /// <para />Default: 5
        /// <para />Category: Apperance
        /// </summary>
        public static readonly DependencyProperty InnerCornerRadiusProperty =
            DependencyProperty.Register("InnerCornerRadius", typeof(CornerRadius), typeof(CommonPasswordBoxBase), new PropertyMetadata(new CornerRadius(5)));

        [Category("Appearance"), Browsable(true), Description("Get or set the corner radius for the inner border of the passwordbox.")]
        public CornerRadius InnerCornerRadius
        {
            get { return (CornerRadius)GetValue(InnerCornerRadiusProperty); }
            set { SetValue(InnerCornerRadiusProperty, value); }
        }

        #endregion CornerRadius Property

        #region FocusBrush

        /// <summary>
        /// Dependency property that identifies the FocusBrush.
        /// The FocusBrush is the brush that appears on the outside of the passwordbox when hovering over the button.
        /// <para />Typed: System.Windows.Media.Brush
        /// <para />Default: Gold
        /// <para />Category: Brushes
        /// </summary>
        public static readonly DependencyProperty FocusBrushProperty =
            DependencyProperty.Register("FocusBrush", typeof(Brush), typeof(CommonPasswordBoxBase), new PropertyMetadata(new SolidColorBrush(Colors.Gold)));

        [Description("Get or set the brush that appears on the outside of the passwordbox when hovering over the button."), Browsable(true), Category("Brushes")]
        public Brush FocusBrush
        {
            get { return GetValue(FocusBrushProperty) as Brush; }
            set { SetValue(FocusBrushProperty, value); }
        }

        #endregion Focus Brush Property

        #region WatermarkBrush

        /// <summary>
        /// Dependency property that identifies the WatermarkBrush.
        /// This is the foreground color of the Watermark Text.
        /// <para />Typed: System.Windows.Media.Brush
        /// <para />Default: LightGray
        /// <para />Category: Watermark
        /// </summary>
        public static readonly DependencyProperty WatermarkBrushProperty =
            DependencyProperty.Register("WatermarkBrush", typeof(Brush), typeof(CommonPasswordBoxBase), new PropertyMetadata(new SolidColorBrush(Colors.LightGray)));

        [DefaultValue("LightGrey")]
        [Description("Get or set the Watermark foreground brush."), Browsable(true)]
        [Category("Watermark")]
        public Brush WatermarkBrush
        {
            get { return GetValue(WatermarkBrushProperty) as Brush; }
            set { SetValue(WatermarkBrushProperty, value); }
        }

        #endregion Watermark Brush Property

        #region WatermarkFontFamily

        /// <summary>
        /// Dependency property that identifies the WatermarkFontFamily.
        /// This is the Watermark Font Family.
        /// <para />Typed: System.Windows.Media.FontFamily
        /// <para />Default: null
        /// <para />Category: Watermark
        /// </summary>
        public static readonly DependencyProperty WatermarkFontFamilyProperty =
            DependencyProperty.Register("WatermarkFontFamily", typeof(FontFamily), typeof(CommonPasswordBoxBase),
                                        new PropertyMetadata());

        [DefaultValue("Tahoma")]
        [Description("Get or set the Watermark font family."), Browsable(true)]
        [Category("Watermark")]
        public FontFamily WatermarkFontFamily
        {
            get { return GetValue(WatermarkFontFamilyProperty) as FontFamily; }
            set { SetValue(WatermarkFontFamilyProperty, value); }
        }

        #endregion Watermark Font Family Property

        #region WatermarkFontStyle

        /// <summary>
        /// Dependency property that identifies the WatermarkFontStyle.
        /// This is the WatermarkText Font Style.
        /// <para />Typed: System.Windows.FontStyle
        /// <para />Default: Normal
        /// <para />Category: Watermark
        /// </summary>
        public static readonly DependencyProperty WatermarkFontStyleProperty =
            DependencyProperty.Register("WatermarkFontStyle", typeof(FontStyle), typeof(CommonPasswordBoxBase),
                                        new PropertyMetadata());

        [DefaultValue("Italic")]
        [Description("Get or set the Watermark font style."), Browsable(true)]
        [Category("Watermark")]
        public FontStyle WatermarkFontStyle
        {
            get { return (FontStyle)GetValue(WatermarkFontStyleProperty); }
            set { SetValue(WatermarkFontStyleProperty, value); }
        }

        #endregion Watermark Font Style Property

        #region WatermarkText

        /// <summary>
        /// Dependency property that identifies the WatermarkText.
        /// This is the Watermark text shown in the passwordbox while it is empty.
        /// <para />Typed: System.String
        /// <para />Default: null
        /// <para />Category: Watermark
        /// </summary>
        public static readonly DependencyProperty WatermarkTextProperty =
            DependencyProperty.Register("WatermarkText", typeof(string), typeof(CommonPasswordBoxBase),
                                        new PropertyMetadata());

        [DefaultValue("")]
        [Description("Get or set the Watermark text."), Browsable(true)]
        [Category("Watermark")]
        public string WatermarkText
        {
            get { return GetValue(WatermarkTextProperty) as string; }
            set { SetValue(WatermarkTextProperty, value); }
        }

        #endregion Wartermark Text Property

        #region WatermarkFontSize

        /// <summary>
        /// Dependency property that identifies the WatermarkFontSize.
        /// The WatermarkFontsize is the Watermark Font Size.
        /// <para />Typed: System.Double
        /// <para />Default: 12
        /// <para />Category: Watermark
        /// </summary>
        public static readonly DependencyProperty WatermarkFontSizeProperty =
            DependencyProperty.Register("WatermarkFontSize", typeof(double), typeof(CommonPasswordBoxBase),
                                        new PropertyMetadata(12.0));

        [DefaultValue(11)]
        [Description("Get or set the Watermark font size."), Browsable(true)]
        [Category("Watermark")]
        public double WatermarkFontSize
        {
            get { return (double)GetValue(WatermarkFontSizeProperty); }
            set { SetValue(WatermarkFontSizeProperty, value); }
        }

        #endregion WatermarkFontSize Property

        #region WatermarkOpacity

        /// <summary>
        /// Dependency property that identifies the WatermarkOpacity.
        /// This is the opacity of the Watermark Text.
        /// <para />Typed: System.Double
        /// <para />Default: 1.0
        /// <para />Category: Watermark
        /// </summary>
        public static readonly DependencyProperty WatermarkOpacityProperty =
           DependencyProperty.Register("WatermarkOpacity", typeof(double), typeof(CommonPasswordBoxBase),
                                       new PropertyMetadata(1.0));

        [DefaultValue(0.5)]
        [Description("Get or set the Watermark Opacity."), Browsable(true)]
        [Category("Watermark")]
        public double WatermarkOpacity
        {
            get { return (double)GetValue(WatermarkOpacityProperty); }
            set { SetValue(WatermarkOpacityProperty, value); }
        }

        #endregion WatermarkOpacity Property

        #region InnerBorderThickness

        /// <summary>
        /// Dependency property that identifies the InnerBorderThickness.
        /// This determines the thickness of the focus ring.
        /// <para />Typed: System.Windows.Thickness
        /// <para />Default: 3
        /// <para />Category: Appearance
        /// </summary>
        public static readonly DependencyProperty InnerBorderThicknessProperty =
            DependencyProperty.Register("InnerBorderThickness", typeof(Thickness), typeof(CommonPasswordBoxBase), new PropertyMetadata(new Thickness(3)));

        [Browsable(true), Description("Get or set the thickness of the focus ring."), Category("Appearance")]
        public Thickness InnerBorderThickness
        {
            get { return (Thickness)GetValue(InnerBorderThicknessProperty); }
            set { SetValue(InnerBorderThicknessProperty, value); }
        }

        #endregion InnerBorderThickness Property


        #region InnerBorderBrush

        /// <summary>
        /// Dependency property that identifies the InnerBorderBrush.
        /// The InnerBorderBrush is the brush that appears on the outside of the passwordbox when hovering over the button.
        /// <para />Typed: System.Windows.Media.Brush
        /// <para />Default: Black
        /// <para />Category: Brushes
        /// </summary>
        public static readonly DependencyProperty InnerBorderBrushProperty =
            DependencyProperty.Register("InnerBorderBrush", typeof(Brush), typeof(CommonPasswordBoxBase), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        [Browsable(true), Category("Brushes"), Description("Get or set the brush that appears on the outside of the passwordbox when hovering over the button.")]
       
        public Brush InnerBorderBrush
        {
            get { return GetValue(InnerBorderBrushProperty) as Brush; }
            set { SetValue(InnerBorderBrushProperty, value); }
        }

        #endregion Inner Border Brush Property

        #endregion

        #region Control Methods

        private bool CheckLicense()
        {
            if (ZalveFen.Common.Managers.LicenseManager.bShowedTrialDialog)
                return true;
            return ZalveFen.Common.Managers.LicenseManager.IsLicensed(this.GetType());
        }

       

        protected override bool ShouldSerializeProperty(DependencyProperty dp)
        {
            // do not serialize Template property, because on serializing it
            // we have to serialize whole control template (from generic.xaml)
            // and this, if old custom control version is loaded, will attemp 
            // to override its current one template causing trouble 
            // (eg infinite loop caused by resource lookup)
            if (dp == Control.TemplateProperty)
                return false;

            if (dp == FrameworkElement.StyleProperty)
            {
                Style style = this.GetValue(FrameworkElement.StyleProperty) as Style;
                if (_Style == style) return false;
            }

            return base.ShouldSerializeProperty(dp);
        }
        internal void LoadControlTemplate(string StyleName)
        {
            ResourceDictionary resourceDictionary = null;
            Stream stream = null;

            try
            {
                stream = this.GetType().Module.Assembly.GetManifestResourceStream("ZalveFen.InputControls." + StyleName + ".xaml");
                //the manifest/file stream indexing is case sensitive.
                if (stream == null) return;

                // Opening the xaml file that will create the skined control
                resourceDictionary = (ResourceDictionary)System.Windows.Markup.XamlReader.Load(stream);
                stream.Close();

                Template = (ControlTemplate)resourceDictionary["ctlTemplate"];
                _Style = (Style)resourceDictionary["ctlStyle"];
                this.Style = _Style;
            }
            catch (Exception)
            {
                throw;
            }
        }
        private void CommonPasswordBoxBase_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var focusBorder = FocusBorder();
            if (focusBorder == null)
                return;

            if (IsEnabled)
                focusBorder.Background = null;
            else
                focusBorder.Background = new SolidColorBrush(Color.FromArgb(85, 0, 0, 0));
        }

        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            SetIndicatorBorderSize(2.0);
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            if (_isFocused)
                SetIndicatorBorderSize(1.0);
            else
                SetIndicatorBorderSize(0.0);
        }

        private void SetIndicatorBorderSize(double size)
        {
            //Can be 0  = No visible border, 1 = indicator border, 2 = indicator + focus border.	
            var focusBorder = FocusBorder();
            var BorderWasTransparent = false;

            // if no border statuses are set, exit
            if (focusBorder == null || (focusBorder.BorderBrush == null) || FocusBorderThickness.Left == 0)
                return;

            focusBorder.BorderBrush = FocusBrush;

            //If we need to show the indicator border and it's current state is invisible
            if (size == 1.0)
            {
                //See if we need to animate it back into existence
                if (focusBorder.BorderThickness.Left == 0)
                    BorderWasTransparent = true;

                //Resize borders accordingly
                focusBorder.BorderThickness = new Thickness(FocusBorderThickness.Left <= 2 ? 1 : FocusBorderThickness.Left - 2, FocusBorderThickness.Top <= 2 ? 1 : FocusBorderThickness.Top - 2, FocusBorderThickness.Right <= 2 ? 1 : FocusBorderThickness.Right - 2, FocusBorderThickness.Bottom <= 2 ? 1 : FocusBorderThickness.Bottom - 2);
            }
            else if (size == 0.0)
            {
                focusBorder.BorderThickness = new Thickness(0);
            }
            else
            {
                //Determine if the border should be animated into existence if it is currently invisible
                if (focusBorder.BorderThickness.Left == 0)
                    BorderWasTransparent = true;


                focusBorder.BorderThickness = FocusBorderThickness;
            }

            if (BorderWasTransparent)
            {
                if (focusBorder.BorderBrush.IsSealed)
                    focusBorder.BorderBrush = focusBorder.BorderBrush.Clone();

                DoubleAnimation fadeIn = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(0.5)));
                focusBorder.BorderBrush.BeginAnimation(Brush.OpacityProperty, fadeIn);
            }
        }

        private Border FocusBorder()
        {
            if (Template == null)
                return null;

            return Template.FindName("PART_FocusBorder", this) as Border;
        }

        #region Watermark Control Methods

        internal void show_watermark()
        {
            Label watermark = this.Template.FindName("PART_Watermark", this) as Label;
            PasswordBox passBox = this.Template.FindName("PART_PasswordBox", this) as PasswordBox;
            if (watermark != null && passBox != null)
            {
                if (passBox.Password == "")
                    watermark.Visibility = Visibility.Visible;
            }

        }

        internal void hide_watermark()
        {
            Label watermark = this.Template.FindName("PART_Watermark", this) as Label;

            if (watermark != null)
                watermark.Visibility = Visibility.Hidden;
        }

        #endregion Watermark Control Methods

        #endregion Control Methods
    }
}
