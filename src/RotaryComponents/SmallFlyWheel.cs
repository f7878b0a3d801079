/*
 * Declares the appearance properties of a rotary component: extra backgrounds, border brushes,
 * border thicknesses, a stroke thickness and a glare brush. Each is a dependency property
 * registered on SmallFlyWheel so a template can bind to it. The only behaviour beyond storing
 * values is the constructor, which passes the namespace-qualified class name to
 * RotaryComponentBase.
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
    public class SmallFlyWheel : RotaryComponentBase
    {
        //dependency property declarations
        [Description("Get or set the thickness of the inner circles and the brackets.")]
        [Category("Appearance")]
        [Browsable(true)]
        public double StrokeThickness1
        {
            // Returns NaN instead of throwing when GetValue yields null. Otherwise it unboxes the
            // stored double, which defaults to 1.0.
            get {
                if (GetValue(StrokeThickness1Property) == null)
                    return double.NaN;
                return (double)GetValue(StrokeThickness1Property);
            }
            set { SetValue(StrokeThickness1Property, value); }
        }
        /// <summary>
        /// The default must be the double literal 1.0. An integer literal would box an int, which
        /// does not match the registered double type, so registration would throw.
        /// </summary>
        public static readonly DependencyProperty StrokeThickness1Property = DependencyProperty.Register("StrokeThickness1", typeof(double), typeof(SmallFlyWheel), new PropertyMetadata(1.0));

        [Description("Get or set the background 2.")]
        [Browsable(true)]
        [Category("Brushes")]
        public Brush Background2
        {
            get { return GetValue(Background2Property) as Brush; }
            set { SetValue(Background2Property, value); }
        }
        /// <summary>
        /// The default is one black brush, created when the type initializes and shared by every
        /// SmallFlyWheel that keeps it. Background3 defaults to dim gray and Background4 to silver
        /// in the same way.
        /// </summary>
        public static readonly DependencyProperty Background2Property = DependencyProperty.Register("Background2", typeof(Brush), typeof(SmallFlyWheel), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        [Browsable(true)]
        [Description("Get or set the background 3.")]
        [Category("Brushes")]
        public Brush Background3
        {
            get { return GetValue(Background3Property) as Brush; }
            set { SetValue(Background3Property, value); }
        }
        public static readonly DependencyProperty Background3Property = DependencyProperty.Register("Background3", typeof(Brush), typeof(SmallFlyWheel), new PropertyMetadata(new SolidColorBrush(Colors.DimGray)));

        [Browsable(true)]
        [Category("Brushes")]
        [Description("Get or set the border brush 2.")]
        public Brush BorderBrush2
        {
            get { return GetValue(BorderBrush2Property) as Brush; }
            set { SetValue(BorderBrush2Property, value); }
        }
        public static readonly DependencyProperty BorderBrush2Property = DependencyProperty.Register("BorderBrush2", typeof(Brush), typeof(SmallFlyWheel), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        [Description("Get or set the border brush 3.")]
        [Browsable(true)]
        [Category("Brushes")]
        public Brush BorderBrush3
        {
            get { return GetValue(BorderBrush3Property) as Brush; }
            set { SetValue(BorderBrush3Property, value); }
        }
        public static readonly DependencyProperty BorderBrush3Property = DependencyProperty.Register("BorderBrush3", typeof(Brush), typeof(SmallFlyWheel), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        [Browsable(true)]
        [Description("Get or set the thickness of the inner circle.")]
        [Category("Appearance")]
        public Thickness BorderThickness1
        {
            get { return (Thickness)GetValue(BorderThickness1Property); }
            set { SetValue(BorderThickness1Property, value); }
        }
        /// <summary>
        /// Thickness(2, 2, 2, 2) is a uniform 2. BorderThickness2 defaults to a uniform 3 and
        /// BorderThickness3 to a uniform 2.
        /// </summary>
        public static readonly DependencyProperty BorderThickness1Property = DependencyProperty.Register("BorderThickness1", typeof(Thickness), typeof(SmallFlyWheel), new PropertyMetadata(new Thickness(2, 2, 2, 2)));

        [Browsable(true)]
        [Description("Get or set the glare brush effect.")]
        [Category("Appearance")]
        public Brush GlareBrush
        {
            // Uses a direct cast instead of as. Because the property is typed as Brush, the stored
            // value is a Brush or null, so both forms give the same result. No default is
            // registered, so it starts as null.
            get { return (Brush)GetValue(GlareBrushProperty); }
            set { SetValue(GlareBrushProperty, value); }
        }
        public static readonly DependencyProperty GlareBrushProperty = DependencyProperty.Register("GlareBrush", typeof(Brush), typeof(SmallFlyWheel));

        [Description("Get or set the background 4.")]
        [Browsable(true)]
        [Category("Brushes")]
        public Brush Background4
        {
            get { return GetValue(Background4Property) as Brush; }
            set { SetValue(Background4Property, value); }
        }
        public static readonly DependencyProperty Background4Property = DependencyProperty.Register("Background4", typeof(Brush), typeof(SmallFlyWheel), new PropertyMetadata(new SolidColorBrush(Colors.Silver)));

        [Description("Get or set the thickness of the inner circle.")]
        [Browsable(true)]
        [Category("Appearance")]
        public Thickness BorderThickness2
        {
            get { return (Thickness)GetValue(BorderThickness2Property); }
            set { SetValue(BorderThickness2Property, value); }
        }
        public static readonly DependencyProperty BorderThickness2Property = DependencyProperty.Register("BorderThickness2", typeof(Thickness), typeof(SmallFlyWheel), new PropertyMetadata(new Thickness(3, 3, 3, 3)));

        [Category("Appearance")]
        [Description("Get or set the thickness of the inner most circle.")]
        [Browsable(true)]
        public Thickness BorderThickness3
        {
            get { return (Thickness)GetValue(BorderThickness3Property); }
            set { SetValue(BorderThickness3Property, value); }
        }
        public static readonly DependencyProperty BorderThickness3Property = DependencyProperty.Register("BorderThickness3", typeof(Thickness), typeof(SmallFlyWheel), new PropertyMetadata(new Thickness(2, 2, 2, 2)));

        /// <summary>
        /// Takes no arguments, so the control can be created from XAML. The string handed to
        /// RotaryComponentBase is this class's namespace-qualified name, so renaming or moving the
        /// class without updating the string leaves the two out of step.
        /// </summary>
        public SmallFlyWheel()
            : base("ZalveFen.RotaryComponents.SmallFlyWheel")
        {
        }
    }

}
