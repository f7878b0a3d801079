/*
 * Defines a repeat button that paints its outer border with an on brush while held and an off
 * brush when released. It finds PART_OuterBorder in its template to do this. Painting runs on
 * load, on every Click, which a repeat button raises over and over while held, and whenever the
 * pressed state, the background or either power brush changes. A stroke thickness property is
 * exposed for the template to bind.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace ZalveFen.Buttons
{
    /// <summary>
    /// Represents a standard RGB repeat button.
    /// </summary>
    public class IndustrialRepeatButton : ZalveFen.Common.BaseClasses.CommonRepeatButtonBase
    {
        /// <summary>
        /// Instantiates the IndustrialButton
        /// </summary>
        public IndustrialRepeatButton()
            : base("ZalveFen.Buttons.IndustrialRepeatButton")
        {
            // The first paint waits for Loaded, when the template's border exists.
            this.Loaded += IndustrialRepeatButton_Loaded;
        }

        void IndustrialRepeatButton_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateBackground();
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // A Background change repaints with the power brush, so the outer border keeps showing
            // the on or off brush rather than Background.
            if (e.Property == ButtonBase.IsPressedProperty || e.Property == ButtonBase.BackgroundProperty || e.Property == PowerOnBrushProperty || e.Property == PowerOffBrushProperty)
                UpdateBackground();
        }

        protected override void OnClick()
        {
            base.OnClick();
            // Runs for each repeated Click while the button is held; the on brush stays in place
            // because IsPressed remains true throughout.
            UpdateBackground();
        }

        private void UpdateBackground()
        {
            // Returns quietly until a template is applied.
            if (this.Template == null)
                return;
            // Yields null when the template has no element named PART_OuterBorder, and then
            // nothing is painted.
            Border bdr = this.Template.FindName("PART_OuterBorder", this) as Border;
            if (bdr != null)
            {
                if (!this.IsPressed)
                {

                    bdr.Background = PowerOffBrush;
                }
                else
                {

                    // The local value assigned here overrides template and style values for that
                    // border's Background; with the defaults, a held button shows yellow-green
                    // fading to green.
                    bdr.Background = PowerOnBrush;
                }
            }
        }

        /// <summary>
        /// Dependency property for setting the brush when the button is pushed
        /// </summary>
        public static readonly DependencyProperty PowerOnBrushProperty = DependencyProperty.Register("PowerOnBrush", typeof(Brush), typeof(IndustrialRepeatButton), new PropertyMetadata(new RadialGradientBrush(Colors.YellowGreen, Colors.Green)));

        /// <summary>
        /// Dependency property for setting the thickness of the button's border
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(IndustrialRepeatButton), new PropertyMetadata((double)2));

        /// <summary>
        /// Dependency property for setting the brush when the button is not being pushed
        /// </summary>
        public static readonly DependencyProperty PowerOffBrushProperty = DependencyProperty.Register("PowerOffBrush", typeof(Brush), typeof(IndustrialRepeatButton), new PropertyMetadata(new RadialGradientBrush(Colors.Red, Colors.Firebrick)));

        /// <summary>
        /// Get or set the background that appears when the button is pushed.
        /// </summary>
        [Description("Get or set the background that appears when the button is pushed.")]
        [Browsable(true)]
        [Category("Brushes")]
        public Brush PowerOnBrush
        {
            get { return GetValue(PowerOnBrushProperty) as Brush; }
            set { SetValue(PowerOnBrushProperty, value); }
        }

        /// <summary>
        /// Get or set the stroke thickness.
        /// </summary>
        [Category("Appearance")]
        [Browsable(true)]
        [Description("Get or set the stroke thickness.")]
        public double StrokeThickness
        {
            // The (double) cast on the registered default matters: registration checks the
            // default's type against double, and an int would be rejected.
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Get or set the brush when the button is off.
        /// </summary>
        [Description("Get or set the brush color when button is off.")]
        [Category("Brushes")]
        [Browsable(true)]
        public Brush PowerOffBrush
        {
            get { return GetValue(PowerOffBrushProperty) as Brush; }
            set { SetValue(PowerOffBrushProperty, value); }
        }
    }
}
