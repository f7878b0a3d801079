/*
 * Defines a toggle switch with two extra brushes, one for the lever and one for a glare mask, on
 * top of the shared toggle base. Both are dependency properties, so styles, bindings and the
 * control template set and read them. No code here draws anything; the template decides how they
 * appear.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace ZalveFen.Buttons
{
    /// <summary>
    /// Represents a flat Toggle Switch.
    /// </summary>
    public class FlatToggleSwitch : ZalveFen.Common.BaseClasses.CommonToggleButtonBase
    {
        /// <summary>
        /// Instantiates the flat toggle switch
        /// </summary>
        public FlatToggleSwitch()
            : base("ZalveFen.Buttons.FlatToggleSwitch")
        {
        }

        /// <summary>
        /// Dependency property for setting the brush of the lever
        /// </summary>
        public static readonly DependencyProperty LeverBrushProperty = DependencyProperty.Register("LeverBrush", typeof(Brush), typeof(FlatToggleSwitch), new PropertyMetadata(new SolidColorBrush(Colors.Red)));

        /// <summary>
        /// Dependency property for setting the glare opacity mask
        /// </summary>
        public static readonly DependencyProperty GlareOpacityMaskProperty = DependencyProperty.Register("GlareOpacityMask", typeof(Brush), typeof(FlatToggleSwitch), new PropertyMetadata(null));

        /// <summary>
        /// Get or set the background of the lever.
        /// </summary>
        [Description("Get or set the background of the lever.")]
        [Category("Brushes")]
        [Browsable(true)]
        public Brush LeverBrush
        {
            // The default lever brush is one solid red instance held in the metadata and returned
            // to every switch that leaves the lever brush unset.
            get { return GetValue(LeverBrushProperty) as Brush; }
            set { SetValue(LeverBrushProperty, value); }
        }

        /// <summary>
        /// Get or set the glare effect brush.
        /// </summary>
        [Category("Appearance")]
        [Browsable(true)]
        [Description("Get or set the glare opacity mask.")]
        public Brush GlareOpacityMask
        {
            // Returns null until a mask brush is set, because the registered default is null.
            get { return GetValue(GlareOpacityMaskProperty) as Brush; }
            set { SetValue(GlareOpacityMaskProperty, value); }
        }
    }
}
