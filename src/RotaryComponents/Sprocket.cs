/*
 * Declares appearance dependency properties for a rotary component: two stroke thicknesses, an
 * inner border brush and a glare brush. On construction it passes its namespace-qualified class
 * name to RotaryComponentBase.
 */
using System.Windows;
using ZalveFen.Common.BaseClasses;
using System.Windows.Media;
using ZalveFen.Common;
using System.Windows.Markup;
using ZalveFen.Common.Managers;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace ZalveFen.RotaryComponents
{
    public class Sprocket : RotaryComponentBase
    {
        //dependency property declarations

        [Category("Appearance")]
        [Browsable(true)]
        [Description("Get or set the stroke thickness of the inner circle.")]
        public double StrokeThickness1
        {
            get
            {
                // Returns NaN when GetValue yields null, otherwise the unboxed double. The
                // registered default is 1.0.
                if (GetValue(StrokeThickness1Property) == null)
                    return double.NaN;
                return (double)GetValue(StrokeThickness1Property);
            }
            set { SetValue(StrokeThickness1Property, value); }
        }
        public static readonly DependencyProperty StrokeThickness1Property = DependencyProperty.Register("StrokeThickness1", typeof(double), typeof(Sprocket), new PropertyMetadata(1.0));

        /// <summary>
        /// Registered ahead of its wrapper property. Static fields initialize in textual order, and
        /// the wrapper only reads the field at run time, so the placement has no effect. The
        /// default is 3.0.
        /// </summary>
        public static readonly DependencyProperty StrokeThickness2Property = DependencyProperty.Register("StrokeThickness2", typeof(double), typeof(Sprocket), new PropertyMetadata(3.0));

        [Description("Get or set the sprockets most inner border brush.")]
        [Category("Brushes")]
        [Browsable(true)]
        public Brush BorderBrush2
        {
            get { return GetValue(BorderBrush2Property) as Brush; }
            set { SetValue(BorderBrush2Property, value); }
        }
        /// <summary>
        /// The default gradient runs from white to black at a 35-degree angle. It is one brush
        /// object shared by every Sprocket that keeps it.
        /// </summary>
        public static readonly DependencyProperty BorderBrush2Property = DependencyProperty.Register("BorderBrush2", typeof(Brush), typeof(Sprocket), new PropertyMetadata(new LinearGradientBrush(Colors.White, Colors.Black, 35)));

        [Description("Get or set the glare brush effect.")]
        [Browsable(true)]
        [Category("Appearance")]
        public Brush GlareBrush
        {
            get { return GetValue(GlareBrushProperty) as Brush; }
            set { SetValue(GlareBrushProperty, value); }
        }
        /// <summary>
        /// No default is registered, so GlareBrush returns null until a value is supplied.
        /// </summary>
        public static readonly DependencyProperty GlareBrushProperty = DependencyProperty.Register("GlareBrush", typeof(Brush), typeof(Sprocket));


        [Description("Get or set the stroke thickness of the most inner circle.")]
        [Browsable(true)]
        [Category("Appearance")]
        public double StrokeThickness2
        {
            get
            {
                if (GetValue(StrokeThickness2Property) == null)
                    return double.NaN;
                return (double)GetValue(StrokeThickness2Property);
            }
            set { SetValue(StrokeThickness2Property, value); }
        }

        /// <summary>
        /// Parameterless, as XAML instantiation requires.
        /// </summary>
        public Sprocket()
            :
            base("ZalveFen.RotaryComponents.Sprocket")
        {
        }
    }

}
