/*
 * Defines a toggle button with a switch look, adding a glare opacity mask property and passing its
 * dotted name to CommonToggleButtonBase.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using ZalveFen.Common.BaseClasses;
using System.ComponentModel;

namespace ZalveFen.Buttons
{
    /// <summary>
    /// Toggle button with the Switch look.
    /// </summary>
    public class ToggleSwitch : CommonToggleButtonBase
    {
        public static readonly DependencyProperty GlareOpacityMaskProperty =
            DependencyProperty.Register("GlareOpacityMask", typeof(Brush), typeof(ToggleSwitch),
            new PropertyMetadata(null));

        [Description("Get or set the glare opacity mask.")]
        [Category("Appearance"), Browsable(true)]
        public Brush GlareOpacityMask
        {
            get { return (GetValue(GlareOpacityMaskProperty) as Brush); }
            set { SetValue(GlareOpacityMaskProperty, value); }
        }

        /// <summary>
        /// Constructor of the control
        /// </summary>
        public ToggleSwitch()
            : base("ZalveFen.Buttons.ToggleSwitch")
        {
        }

        /// <summary>
        /// Overrides only the Background default, for ToggleSwitch and its subclasses, to a
        /// Gainsboro-to-black gradient at 45 degrees; other toggle buttons keep their own defaults.
        /// </summary>
        static ToggleSwitch()
        {
            //change the metadata just here
            Control.BackgroundProperty.OverrideMetadata(typeof(ToggleSwitch),
                new FrameworkPropertyMetadata(new LinearGradientBrush(Colors.Gainsboro, Colors.Black, 45)));
        }
    }
}
