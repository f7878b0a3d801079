/*
 * A rotating control on RotaryComponentBase that adds only a glare brush; rotation, stroke and the
 * other brushes come from the base class.
 */
using System.Windows;
using System.ComponentModel;

namespace ZalveFen.RotaryComponents
{
    public class MetalFlyWheel : ZalveFen.Common.BaseClasses.RotaryComponentBase
    {
        public MetalFlyWheel()
            : base("ZalveFen.RotaryComponents.MetalFlyWheel")
        { }

        /// <summary>
        /// Defaults to null. It is registered on MetalFlyWheel, so it is separate from Gear's
        /// GlareBrush of the same name.
        /// </summary>
        public static readonly DependencyProperty GlareBrushProperty =
            DependencyProperty.Register("GlareBrush", typeof(System.Windows.Media.Brush), typeof(MetalFlyWheel),
            new PropertyMetadata(null));

        [Category("Appearance")]
        [Description("Get or set the glare brush effect.")]
        [Browsable(true)]
        public System.Windows.Media.Brush GlareBrush
        {
            get { return GetValue(GlareBrushProperty) as System.Windows.Media.Brush; }
            set { SetValue(GlareBrushProperty, value); }
        }
    }
}
