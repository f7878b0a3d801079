using System.Windows.Controls;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace ZalveFen.Common.BaseClasses
{
    /// <summary>
    /// Represents an indicator light base class
    /// </summary>
    [DefaultProperty("Value")]
    public class IndicatorBase : ControlBase
    {
        /// <summary>
        /// Storage for Background1 dependency property
        /// </summary>
        public static readonly DependencyProperty Background1Property =
          DependencyProperty.Register("Background1", typeof(Brush), typeof(IndicatorBase),
          new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        /// <summary>
        /// Storage for the BorderBrush1 dependency property
        /// </summary>
        public static readonly DependencyProperty BorderBrush1Property = DependencyProperty.Register("BorderBrush1", typeof(Brush), typeof(IndicatorBase),
         new PropertyMetadata(new SolidColorBrush (Colors.Black)));

        /// <summary>
        /// Storage for the CornerRadius dependency property
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(IndicatorBase),
         new PropertyMetadata(new CornerRadius(10)));
        /// <summary>
        /// Storage for the CornerRadius1 dependency property
        /// </summary>
        public static readonly DependencyProperty CornerRadius1Property = DependencyProperty.Register("CornerRadius1", typeof(CornerRadius), typeof(IndicatorBase), new PropertyMetadata(new CornerRadius(0)));

        /// <summary>
        /// Storage for the CornerRadius2 dependency property
        /// </summary>
        public static readonly DependencyProperty CornerRadius2Property = DependencyProperty.Register("CornerRadius2", typeof(CornerRadius), typeof(IndicatorBase),
         new PropertyMetadata(new CornerRadius(0)));


        /// <summary>
        /// Storage for the BorderThickness1 dependency
        /// </summary>
        public static readonly DependencyProperty BorderThickness1Property = DependencyProperty.Register("BorderThickness1", typeof(Thickness), typeof(IndicatorBase),
         new PropertyMetadata(new Thickness(2)));
        /// <summary>
        /// Storage for the BorderBrush2 dependency property
        /// </summary>
        public static readonly DependencyProperty BorderBrush2Property = DependencyProperty.Register("BorderBrush2", typeof(Brush), typeof(IndicatorBase),
         new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        /// <summary>
        /// Storage for the BorderThickness2 dependency
        /// </summary>
        public static readonly DependencyProperty BorderThickness2Property = DependencyProperty.Register("BorderThickness2", typeof(Thickness), typeof(IndicatorBase),
         new PropertyMetadata(new Thickness(1)));


        /// <summary>
        /// Storage for IndicatorFlashDelay dependency
        /// </summary>
        public static readonly DependencyProperty IndicatorFlashDelayProperty = DependencyProperty.Register("IndicatorFlashDelay", typeof(int), typeof(IndicatorBase),
         new PropertyMetadata(200));

        /// <summary>
        /// Storage for PaddingBorder dependency
        /// </summary>
        public static readonly DependencyProperty PaddingBorderProperty = DependencyProperty.Register("PaddingBorder", typeof(Thickness), typeof(IndicatorBase),
         new PropertyMetadata(new Thickness(0)));

        /// <summary>
        /// Storage for PaddingIndicator dependency
        /// </summary>
        public static readonly DependencyProperty PaddingIndicatorProperty = DependencyProperty.Register("PaddingIndicator", typeof(Thickness), typeof(IndicatorBase),
         new PropertyMetadata(new Thickness(0)));

        /// <summary>
        /// Storage for the Caption dependency
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(object), typeof(IndicatorBase),
         new PropertyMetadata(""));

        /// <summary>
        /// Storage for GlareBrush dependency
        /// </summary>
        public static readonly DependencyProperty GlareBrushProperty = DependencyProperty.Register("GlareBrush", typeof(Brush), typeof(IndicatorBase),
         new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Initializes a new instance of the IndicatorBase class.
        /// </summary>
        /// <param name="StyleName">Style name of the control</param>
        public IndicatorBase(string StyleName)
            : base(StyleName)
        {

        }


        /// <summary>
        /// Gets or set the CornerRadius of the indicator
        /// </summary>
        [Description("Get or set the corner radius 1."), Browsable(true), Category("Appearance")]
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusProperty); }
            set { this.SetValue(CornerRadiusProperty, value); }
        }
        /// <summary>
        /// Gets or sets the CornerRadius1 of the indicator
        /// </summary>
        [Description("Get or set the corner radius 2."), Browsable(true), Category("Appearance")]
        public CornerRadius CornerRadius1
        {
            get { return (CornerRadius)this.GetValue(CornerRadius1Property); }
            set { this.SetValue(CornerRadius1Property, value); }
        }

        /// <summary>
        /// Gets or sets the CornerRadius2 of the indicator.
        /// </summary>
        [Description("Get or set the corner radius 3."), Category("Appearance"), Browsable(true)]
        public CornerRadius CornerRadius2
        {
            get { return (CornerRadius)this.GetValue(CornerRadius2Property); }
            set { this.SetValue(CornerRadius2Property, value); }
        }
       
        /// <summary>
        /// Gets or sets the background of the indicator
        /// </summary>
        [Description("Get or set the background 1."), Browsable(true), Category("Brushes")]
        public Brush Background1
        {
            get { return this.GetValue(Background1Property) as Brush; }
            set { this.SetValue(Background1Property, value); }
        }

        /// <summary>
        /// Gets or sets the BorderBrush1 of the indicator
        /// </summary>
        [Description("Get or set the minor border brush 1."), Browsable(true), Category("Brushes")]
        public Brush BorderBrush1
        {
            get { return this.GetValue(BorderBrush1Property) as Brush; }
            set { this.SetValue(BorderBrush1Property, value); }
        }

        /// <summary>
        /// Gets or sets the BorderBrush2 of the indicator
        /// </summary>
        [Description("Get or set the minor border brush 2."), Browsable(true), Category("Brushes")]
        public Brush BorderBrush2
        {
            get { return this.GetValue(BorderBrush2Property) as Brush; }
            set { this.SetValue(BorderBrush2Property, value); }
        }

        /// <summary>
        /// Gets or sets the Border1 thickness of the indicator
        /// </summary>
        [Description("Get or set the minor border thickness 1."), Category("Appearance"), Browsable(true)]
        public Thickness BorderThickness1
        {
            get { return (Thickness)this.GetValue(BorderThickness1Property); }
            set { this.SetValue(BorderThickness1Property, value); }
        }

        /// <summary>
        /// Gets or sets the Border2 thickness of the indicator
        /// </summary>
        [Description("Get or set the minor border thickness 2."), Category("Appearance"), Browsable(true)]
        public Thickness BorderThickness2
        {
            get { return (Thickness)this.GetValue(BorderThickness2Property); }
            set { this.SetValue(BorderThickness2Property, value); }
        }

        /// <summary>
        /// Gets or sets the PaddingBorder of the indicator
        /// </summary>
        [Description("Get or set the padding border."), Category("Appearance"), Browsable(true)]
        public Thickness PaddingBorder
        {
            get { return (Thickness)this.GetValue(PaddingBorderProperty); }
            set { this.SetValue(PaddingBorderProperty, value); }
        }
        /// <summary>
        /// Gets or sets the PaddingIndicator of the indicator
        /// </summary>
        [Description("Get or set the padding indicator."), Category("Appearance"), Browsable(true)]
        public Thickness PaddingIndicator
        {
            get { return (Thickness)this.GetValue(PaddingIndicatorProperty); }
            set { this.SetValue(PaddingIndicatorProperty, value); }
        }
        /// <summary>
        /// Gets or sets the FlashDelay of the LED indicator
        /// </summary>
        [Category("Appearance"), Browsable(true), Description("Get or set the indicator flash delay.")]
        public int IndicatorFlashDelay
        {
            get { return (int)GetValue(IndicatorFlashDelayProperty); }
            set { SetValue(IndicatorFlashDelayProperty, value); }
        }
        /// <summary>
        /// Gets or sets the GlareBrush for the indicator
        /// </summary>
        [Description("Get or set the glare brush."), Browsable(true), Category("Appearance")]
        public Brush GlareBrush
        {
            get { return this.GetValue(GlareBrushProperty) as Brush; }
            set { this.SetValue(GlareBrushProperty, value); }
        }
        /// <summary>
        /// Gets or sets the Caption for the indicator
        /// </summary>
        [Description("Get or set the caption."), Browsable(true), Category("Text")]
        public object Caption
        {
            get { return this.GetValue(CaptionProperty); }
            set { this.SetValue(CaptionProperty, value); }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
        }


 
        /// <summary>
        /// Changes the value in the indicator
        /// </summary>
        /// <param name="newValue">New value</param>
        protected virtual void ChangeValue(double newValue)
        {
        }
        /// <summary>
        /// Changes the LED settings for the indicator
        /// </summary>
        /// <param name="newValue">New value in a delta structure for red, green, blue and alpha</param>
        protected virtual void ChangeLEDSettings(object newValue)
        {
        }
    }
}
