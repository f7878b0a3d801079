/*
 * Defines a push button whose outer border shows an on brush while pressed and an off brush
 * otherwise. The control paints that border itself. After loading, after each click, and whenever
 * the pressed state, the background or either power brush changes, it finds the template part
 * named PART_OuterBorder and assigns the matching brush. A stroke thickness property is also
 * exposed for the template.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;



namespace ZalveFen.Buttons
{
    /// <summary>
    /// Represents a standard RGB pushbutton.
    /// </summary>
    public class IndustrialPushButton : ZalveFen.Common.BaseClasses.CommonButtonBase
    {
        /// <summary>
        /// Instantiates the IndustrialButton
        /// </summary>
        public IndustrialPushButton()
            : base("ZalveFen.Buttons.IndustrialPushButton")
        {
            // The first paint waits for Loaded, when the template is applied and its border can be
            // found.
            this.Loaded += IndustrialPushButton_Loaded;
        }

        void IndustrialPushButton_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateBackground();
        }
        
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Only these four properties affect the border. A Background change is answered by
            // putting the power brush back, so Background itself never shows on the outer border.
            if (e.Property == ButtonBase.IsPressedProperty || e.Property == ButtonBase.BackgroundProperty || e.Property == PowerOnBrushProperty || e.Property == PowerOffBrushProperty)
                UpdateBackground();
        }

        protected override void OnClick()
        {
            // Repaints after the base has raised Click, so the border matches the state once
            // handlers return.
            base.OnClick();
            UpdateBackground();
        }

        private void UpdateBackground()
        {
            // Before a template is applied there is nothing to paint; the Loaded call covers the
            // first paint.
            if (this.Template == null)
                return;
            // With this as templated parent, FindName searches the applied template's names. A
            // template without that part leaves the border unpainted and raises no error.
            Border bdr = this.Template.FindName("PART_OuterBorder", this) as Border;
            if (bdr != null)
            {
                if (!this.IsPressed)
                {

                    // A local value set here outranks values a template or style gives
                    // Border.Background. With the defaults, the released button shows a red to
                    // firebrick radial gradient and the pressed button a yellow-green to green
                    // one.
                    bdr.Background = PowerOffBrush;
                }
                else
                {

                    bdr.Background = PowerOnBrush;
                }
            }
        }

      


        /// <summary>
        /// Dependency property for setting the brush when the button is pushed
        /// </summary>
        public static readonly DependencyProperty PowerOnBrushProperty = DependencyProperty.Register("PowerOnBrush", typeof(Brush), typeof(IndustrialPushButton), new PropertyMetadata(new RadialGradientBrush(Colors.YellowGreen, Colors.Green)));

        /// <summary>
        /// Dependency property for setting the stroke thickness of the button
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(IndustrialPushButton), new PropertyMetadata((double)2));

        /// <summary>
        /// Dependency property for setting the brush of the button when it is not being pushed
        /// </summary>
        public static readonly DependencyProperty PowerOffBrushProperty = DependencyProperty.Register("PowerOffBrush", typeof(Brush), typeof(IndustrialPushButton), new PropertyMetadata(new RadialGradientBrush(Colors.Red, Colors.Firebrick)));

        /// <summary>
        /// Get or set the background that appears when the button is pushed.
        /// </summary>
        [Browsable(true)]
        [Category("Brushes")]
        [Description("Get or set the background that appears when the button is pushed.")]
        public Brush PowerOnBrush
        {
            get { return GetValue(PowerOnBrushProperty) as Brush; }
            set { SetValue(PowerOnBrushProperty, value); }
        }

        /// <summary>
        /// Get or set the stroke thickness.
        /// </summary>
        [Description("Get or set the stroke thickness.")]
        [Browsable(true)]
        [Category("Appearance")]
        public double StrokeThickness
        {
            // The default is written as (double)2 because registering a double property with a
            // boxed int default would be rejected.
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Get or set the brush when the button is off.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the brush color when button is off.")]
        [Category("Brushes")]
        public Brush PowerOffBrush
        {
            get { return GetValue(PowerOffBrushProperty) as Brush; }
            set { SetValue(PowerOffBrushProperty, value); }
        }
    }
}
