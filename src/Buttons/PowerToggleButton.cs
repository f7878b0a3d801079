/*
 * Defines a toggle button styled as a power indicator, adding dependency properties for the on and
 * off brushes, the indicator's stroke thickness and a glare opacity mask. Everything else is left
 * to CommonToggleButtonBase, whose constructor receives the dotted name
 * "ZalveFen.Buttons.PowerToggleButton", the same name form that PlateControl turns into an
 * embedded .xaml resource name.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using ZalveFen.Common.BaseClasses;
using System.ComponentModel;

namespace ZalveFen.Buttons
{
    /// <summary>
    /// A toggle button that masquerades as a power indicator.
    /// </summary>
    public class PowerToggleButton : CommonToggleButtonBase
    {
        // Power On DP
        public static readonly DependencyProperty PowerOnBrushProperty =
            DependencyProperty.Register("PowerOnBrush", typeof(Brush), typeof(PowerToggleButton),
            new PropertyMetadata(new SolidColorBrush(Colors.YellowGreen)));

        /// <summary>
        /// Defaults to a YellowGreen SolidColorBrush created once and shared by every instance that
        /// does not assign its own brush; PowerOffBrush below defaults to Firebrick in the same
        /// way.
        /// </summary>
        [Description("Get or set the brush color when button is on.")]
        [Browsable(true), Category("Brushes")]
        public Brush PowerOnBrush
        {
            get { return (GetValue(PowerOnBrushProperty) as Brush); }
            set { SetValue(PowerOnBrushProperty, value); }
        }

        // Power Off DP
        public static readonly DependencyProperty PowerOffBrushProperty =
           DependencyProperty.Register("PowerOffBrush", typeof(Brush), typeof(PowerToggleButton),
           new PropertyMetadata(new SolidColorBrush(Colors.Firebrick)));

        [Description("Get or set the brush color when button is off.")]
        [Category("Brushes"), Browsable(true)]
        public Brush PowerOffBrush
        {
            get { return (GetValue(PowerOffBrushProperty) as Brush); }
            set { SetValue(PowerOffBrushProperty, value); }
        }

        // Stroke Thickness DP
        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(double), typeof(PowerToggleButton),
            new PropertyMetadata((double)10));

        /// <summary>
        /// Registered as double, so the default is written (double)10; an int literal would not
        /// match the registered type and registration would throw.
        /// </summary>
        [Description("Get or set the thickness of the power on and off indicator.")]
        [Category("Appearance"), Browsable(true)]
        public double StrokeThickness
        {
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        // Glare Opacity Mask
        public static readonly DependencyProperty GlareOpacityMaskProperty =
            DependencyProperty.Register("GlareOpacityMask", typeof(Brush), typeof(PowerToggleButton),
            new PropertyMetadata(null));

        [Description("Get or set the glare effect.")]
        [Browsable(true), Category("Appearance")]
        public Brush GlareOpacityMask
        {
            get { return (GetValue(GlareOpacityMaskProperty) as Brush); }
            set { SetValue(GlareOpacityMaskProperty, value); }
        }

        /// <summary>
        /// Constructor of the control
        /// </summary>
        public PowerToggleButton()
            : base("ZalveFen.Buttons.PowerToggleButton")
        {
        }
    }
}
