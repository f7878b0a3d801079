/*
 * A rotating control on RotaryComponentBase that adds an optional glare brush and a second stroke
 * width; the spin comes from the base class.
 */
using System.Windows;
using System.ComponentModel;

namespace ZalveFen.RotaryComponents
{
    public class Gear : ZalveFen.Common.BaseClasses.RotaryComponentBase
    {
        public Gear()
            : base("ZalveFen.RotaryComponents.Gear")
        { }

        /// <summary>
        /// Defaults to null, so there is no glare brush unless one is set.
        /// </summary>
        public static readonly DependencyProperty GlareBrushProperty =
            DependencyProperty.Register("GlareBrush", typeof(System.Windows.Media.Brush), typeof(Gear),
            new PropertyMetadata(null));

        [Category("Appearance")]
        [Browsable(true)]
        [Description("Get or set the glare brush effect.")]
        public System.Windows.Media.Brush GlareBrush
        {
            get { return GetValue(GlareBrushProperty) as System.Windows.Media.Brush; }
            set { SetValue(GlareBrushProperty, value); }
        }

        /// <summary>
        /// Defaults to 1. It is separate from the inherited StrokeThickness, whose default is 8,
        /// and from WindGenerator's property of the same name.
        /// </summary>
        public static readonly DependencyProperty StrokeThickness1Property =
            DependencyProperty.Register("StrokeThickness1", typeof(double), typeof(Gear),
            new PropertyMetadata(1D));

        [Description("Get or set the stroke thickness.")]
        [Category("Appearance")]
        [Browsable(true)]
        public double StrokeThickness1
        {
            get { return (double)GetValue(StrokeThickness1Property); }
            set { SetValue(StrokeThickness1Property, value); }
        }
    }
}
