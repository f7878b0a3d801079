/*
 * Defines a toggle button that carries four values for its template: on and off brushes, a
 * third-state brush and a stroke thickness. Unlike the industrial push and repeat buttons, it
 * assigns no brushes in code. How the checked, unchecked and third states look is left entirely to
 * the control template and styles.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace ZalveFen.Buttons
{
    /// <summary>
    /// Represents a standard RGB toggle button.
    /// </summary>
    public class IndustrialToggleButton : ZalveFen.Common.BaseClasses.CommonToggleButtonBase
    {
        /// <summary>
        /// Instantiates the IndustrialButton
        /// </summary>
        public IndustrialToggleButton()
            : base("ZalveFen.Buttons.IndustrialToggleButton")
        {
        }

        /// <summary>
        /// Dependency property for setting the brush when the button is pushed
        /// </summary>
        public static readonly DependencyProperty PowerOnBrushProperty = DependencyProperty.Register("PowerOnBrush", typeof(Brush), typeof(IndustrialToggleButton), new PropertyMetadata(new RadialGradientBrush(Colors.YellowGreen, Colors.Green)));

        /// <summary>
        /// Dependency property for setting the stroke thickness of the button
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(IndustrialToggleButton), new PropertyMetadata((double)2));

        /// <summary>
        /// Dependency property for setting the brush of the button when it is not being pushed
        /// </summary>
        public static readonly DependencyProperty PowerOffBrushProperty = DependencyProperty.Register("PowerOffBrush", typeof(Brush), typeof(IndustrialToggleButton), new PropertyMetadata(new RadialGradientBrush(Colors.Red, Colors.Firebrick)));

        /// <summary>
        /// Dependency property for setting the brush when the button is pushed 
        /// </summary>
        public static readonly DependencyProperty PowerOnBrushStateThreeProperty = DependencyProperty.Register("PowerOnBrushStateThree", typeof(Brush), typeof(IndustrialToggleButton), new PropertyMetadata(new RadialGradientBrush(Colors.DimGray, Colors.LightGray)));

        /// <summary>
        /// Get or set the background that appears when the button is pushed.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the brush color when button is on.")]
        [Category("Brushes")]
        public Brush PowerOnBrush
        {
            // The default on brush is a radial gradient from yellow-green at the centre to green
            // at the edge, one instance held by the metadata.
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
            // Registered with a double default of 2; the unboxing cast holds because the property
            // accepts only double values.
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Get or set the brush when the button is off.
        /// </summary>
        [Description("Get or set the brush color when button is off.")]
        [Browsable(true)]
        [Category("Brushes")]
        public Brush PowerOffBrush
        {
            // The default off brush runs from red at the centre to firebrick at the edge.
            get { return GetValue(PowerOffBrushProperty) as Brush; }
            set { SetValue(PowerOffBrushProperty, value); }
        }

        /// <summary>
        /// Get or set the state three background.
        /// </summary>
        [Category("Brushes")]
        [Description("Get or set the state three background.")]
        [Browsable(true)]
        public Brush PowerOnBrushStateThree
        {
            // Defaults to a dim gray to light gray radial gradient; null comes back only when null
            // was set explicitly.
            get { return GetValue(PowerOnBrushStateThreeProperty) as Brush; }
            set { SetValue(PowerOnBrushStateThreeProperty, value); }
        }
    }
}
