/*
 * A rotating control on RotaryComponentBase that adds two brushes, PaddleBraceBrush and
 * BorderBrush2, both black by default and without change handling. Spinning still comes from the
 * base class's PART_Blades animation.
 */
using System.Windows;
using System.ComponentModel;

namespace ZalveFen.RotaryComponents
{
    public class PaddleWheel : ZalveFen.Common.BaseClasses.RotaryComponentBase
    {
        public PaddleWheel()
            : base("ZalveFen.RotaryComponents.PaddleWheel")
        { }

        /// <summary>
        /// Defaults to a solid black brush; nothing in this class reacts when it changes.
        /// </summary>
        public static readonly DependencyProperty PaddleBraceBrushProperty =
            DependencyProperty.Register("PaddleBraceBrush", typeof(System.Windows.Media.Brush), typeof(PaddleWheel),
            new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black)));

        [Category("Brushes")]
        [Browsable(true)]
        [Description("Get or set the paddle brush.")]
        public System.Windows.Media.Brush PaddleBraceBrush
        {
            get { return GetValue(PaddleBraceBrushProperty) as System.Windows.Media.Brush; }
            set { SetValue(PaddleBraceBrushProperty, value); }
        }

        /// <summary>
        /// Owned by PaddleWheel, so it is a separate property from WindGenerator's BorderBrush2,
        /// which defaults to dim gray rather than black.
        /// </summary>
        public static readonly DependencyProperty BorderBrush2Property =
            DependencyProperty.Register("BorderBrush2", typeof(System.Windows.Media.Brush), typeof(PaddleWheel),
            new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black)));

        [Description("Get or set the border brush 2.")]
        [Category("Brushes")]
        [Browsable(true)]
        public System.Windows.Media.Brush BorderBrush2
        {
            get { return GetValue(BorderBrush2Property) as System.Windows.Media.Brush; }
            set { SetValue(BorderBrush2Property, value); }
        }
    }
}
