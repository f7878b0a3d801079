/*
 * Defines a toggle button with three extra brushes: one for the pressed look, one for a
 * third-state look and a glare mask. They are plain dependency properties that styles and the
 * control template read. The class itself runs no drawing or state logic and passes its full type
 * name to the shared toggle base.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace ZalveFen.Buttons
{
    /// <summary>
    /// Represents a generic toggle button.
    /// </summary>
    public class GenericToggleButton : ZalveFen.Common.BaseClasses.CommonToggleButtonBase
    {
        /// <summary>
        /// Instantiates the GenericToggleButton
        /// </summary>
        public GenericToggleButton()
            : base("ZalveFen.Buttons.GenericToggleButton")
        {
        }

        /// <summary>
        /// Dependency property for setting the brush when the button is pushed
        /// </summary>
        public static readonly DependencyProperty PressedBrushProperty = DependencyProperty.Register("PressedBrush", typeof(Brush), typeof(GenericToggleButton), new PropertyMetadata(new LinearGradientBrush(Colors.YellowGreen, Colors.Green, 65)));

        /// <summary>
        /// Dependency property for setting the brush of the GlareOpacityMask
        /// </summary>
        public static readonly DependencyProperty GlareOpacityMaskProperty = DependencyProperty.Register("GlareOpacityMask", typeof(Brush), typeof(GenericToggleButton), new PropertyMetadata(null));


        /// <summary>
        /// Dependency property for setting the brush when the button is pushed 
        /// </summary>
        public static readonly DependencyProperty PressedBrushStateThreeProperty = DependencyProperty.Register("PressedBrushStateThree", typeof(Brush), typeof(GenericToggleButton), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));

        /// <summary>
        /// Get or set the background that appears when the button is pushed.
        /// </summary>
        [Category("Brushes")]
        [Description("Get or set the background that appears when the button is pushed.")]
        [Browsable(true)]
        public Brush PressedBrush
        {
            // The default is a linear gradient from yellow-green to green at a 65 degree angle,
            // one instance held in the metadata for every button that does not set its own.
            get { return GetValue(PressedBrushProperty) as Brush; }
            set { SetValue(PressedBrushProperty, value); }
        }


        /// <summary>
        /// Get or set the glare effect brush.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the glare effect brush.")]
        public Brush GlareOpacityMask
        {
            // Null unless set, because the registered default is null.
            get { return GetValue(GlareOpacityMaskProperty) as Brush; }
            set { SetValue(GlareOpacityMaskProperty, value); }
        }

        /// <summary>
        /// Get or set the state three background when pressed
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the state Three Background.")]
        [Category("Brushes")]
        public Brush PressedBrushStateThree
        {
            // Defaults to solid gray; the as cast yields null only when the value has been set to
            // null.
            get { return GetValue(PressedBrushStateThreeProperty) as Brush; }
            set { SetValue(PressedBrushStateThreeProperty, value); }
        }
    }
}
